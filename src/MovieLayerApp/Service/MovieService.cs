/*
 * Keeps movies in a fixed-size array, sized from app settings and mirrored to movie.txt with
 * DataContractSerializer. The constructor loads the file, and each Add or ClearAll rewrites it.
 * Search and GetCsv read only the filled prefix that Count measures.
 */
using System;
using System.Linq;
using System.IO;
using System.Configuration;
using MovieLayerApp.Model;
using System.Runtime.Serialization;
using System.Collections;

namespace MovieLayerApp.Service
{
    public class MovieService
    {
        

        /// <summary>
        /// Convert.ToInt32 turns a missing setting into 0, which gives an array that Add can never
        /// fill.
        /// </summary>
        static int StoreSize = Convert.ToInt32(ConfigurationManager.AppSettings["ArrayList"]);
        string csvPath = ConfigurationManager.AppSettings["CsvPath"];
        /// <summary>
        /// Movies sit at indexes 0 to Count()-1 with nulls after them, and Count, Add and Display
        /// all rely on this.
        /// </summary>
        Movie[] store = new Movie[StoreSize];

        public MovieService()
        {
            PopulateStore();
        }

        private void PopulateStore()
        {
            string fileName = "movie.txt";

            if (File.Exists(fileName))
            {
                Stream openFileStream = File.OpenRead(fileName);
                DataContractSerializer deserializer = new DataContractSerializer(typeof(Movie[]));

                // An empty file leaves the new array in place and also skips the save below.
                if (openFileStream.Length == 0)
                {
                    openFileStream.Close();
                    return;
                }
                // The loaded array keeps the length it was saved with, which can differ from
                // StoreSize until ClearAll runs.
                store = (Movie[])deserializer.ReadObject(openFileStream);

                openFileStream.Close();
            }

            SaveStore();
        }

        public void Search()
        {
            string search = Console.ReadLine().Trim();
            // Take(Count()) stops before the null slots. Matching is a case-sensitive substring
            // test on the whole line, so "1999" can match an id or a year, and every match is
            // printed.
            var lines = store.Take(Count()).Select(m => m.Id + " " + m.Name + " " + m.Genre + " " + m.Year);
            foreach (var line in lines)
            {
                if (line.Contains(search))
                {
                    Console.WriteLine("Movie found:" + search);
                    Console.WriteLine("Movie Details\n" + line);
                }
            }

        }

        public void GetCsv()
        {
            // The true flag appends, so each export writes all movies again after any earlier
            // exports.
            using (var stream = new StreamWriter(csvPath, true))
            {
                for (int i = 0; i < Count(); i++)
                {
                    stream.WriteLine(store[i].Id + "," + store[i].Name + "," + store[i].Genre + "," + store[i].Year);
                }
            }
        }
        public void Add(Movie m)
        {
            int pos = Count();

            // When the array is full, the movie is dropped without any notice.
            if (store.Length > pos)
            {
                store[pos] = m;
                SaveStore();
            }

        }

        private void SaveStore()
        {
            Stream writeFileStream = new FileStream("movie.txt", FileMode.Create, FileAccess.Write);
            DataContractSerializer serializer = new DataContractSerializer(typeof(Movie[]));
            serializer.WriteObject(writeFileStream, store);
            writeFileStream.Close();
        }

        public Movie[] Get()
        {
            return store;
        }

        
        public void ClearAll()
        {
            store = new Movie[StoreSize];
            SaveStore();
        }
        /// <summary>
        /// Counts the leading non-null slots, so for [a, b, null, c] it returns 2.
        /// </summary>
        public int Count()
        {
            int count = 0;

            for (int i = 0; i < store.Length; i++)
            {
                if (store[i] == null)
                {
                    break;
                }

                count = i + 1;
            }

            return count;
        }
    }
}
