/*
 * Walks a folder tree breadth-first, printing each folder's path below its "Top" segment. A folder
 * with a TopSites.txt list and no page_*.txt files gets its first 20 listed sites downloaded, each
 * saved to a page_ file, which is empty when both download attempts fail. Main seeds the shared
 * queue with the root's subfolders, and each analyze call handles one folder and enqueues its
 * children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ConsoleApplication1
{
    class Program
    {

        /// <summary>
        /// Pending folders shared by Main and analyze; first-in, first-out order makes the walk
        /// breadth-first.
        /// </summary>
        static Queue<string> q = new Queue<string>();
        class recdic : Dictionary<string, recdic>
        {
        }
        static void Main(string[] args)
        {

            foreach (var item in Directory.GetDirectories(Path.GetFullPath(args.Length > 0 ? args[0] : @"D:\Discs\apps\zip\Top")))
            {

                q.Enqueue(item);
              
            }

            while (q.Count > 0)
            {


                analyze();

            }
            

        }

        private static void analyze()
        {
            string str_path = q.Dequeue() ;
            string categoryPath = str_path.Replace('/', Path.DirectorySeparatorChar);

            // Prints the part after the first Top segment, e.g. D:\Discs\apps\zip\Top\News prints
            // News.
            Console.WriteLine(str_path.Split(new string[] { Path.DirectorySeparatorChar + "Top" + Path.DirectorySeparatorChar }, StringSplitOptions.None )[1]);
            Console.WriteLine("================================");

            // Existing page_ files mark a folder as already fetched, so later runs skip
            // downloading there.
            if (Directory.GetFiles(str_path, "page_*.txt").Length == 0 && File.Exists(categoryPath + @"//TopSites.txt"))
            {
                var wc = new System.Net.WebClient();
                try
                {
                    var websites = File.ReadAllLines(categoryPath + @"//TopSites.txt");

                    for (int i = 0; i < websites.Length && i < 20; ++i)
                    {


                        string websiteData = "";
                        try
                        {
                            string url = websites[i];

                            if (url.Split('.').Length == 2)
                                url = ("www." + url);

                            if (!url.Contains("http"))
                                url = "http://" + url;

                            websiteData = wc.DownloadString(url);

                        }
                        catch(Exception)
                        {
                            try
                            {
                                string url = websites[i];

                                if (!url.Contains("http"))
                                    url = "http://" + url;

                                websiteData = wc.DownloadString(url);

                            }
                            catch (Exception ex)
                            {


                                Console.WriteLine(websites[i] + ": " + ex.Message);

                            }
                        }
                        String websiteName = websites[i].Replace(@"\", "_").Replace(@"/", "_").Replace(":", "_").Replace("*", "_");
                        File.WriteAllText(Path.Combine(categoryPath, "page_" + websiteName + ".txt"), websiteData);
                    }
                }
                catch(Exception)
                {

                }
            }

            var subDirectories = Directory.GetDirectories(categoryPath);
            for (int i = 0; i < subDirectories.Length; ++i)
            {

                q.Enqueue(subDirectories[i]);
            }



        }

    }
}
