/*
 * Runs a console menu that reads a numeric choice and sends it to display, add, search, CSV
 * export, clear or exit on one shared MovieService. After each action the menu repeats by calling
 * StartMethod again, which calls Option, so each pass nests one call deeper instead of looping.
 */
using MovieLayerApp.Model;
using MovieLayerApp.Service;

using System;

namespace MovieLayerApp
{
    public class Program
    {
        /// <summary>
        /// Created before Main runs, so any saved movies are loaded before the first menu appears.
        /// </summary>
        static MovieService ms = new MovieService();

        static void Main(string[] args)
        {
            
            StartMethod();
        }

        public static void StartMethod()
        {
            Console.WriteLine("Select Option to Continue...\n");
            Console.WriteLine(" 1.Diplay Movie\n 2.Add Movie\n 3.Search\n 4.ExportToCsv\n 5.Clear all\n 6.Exit\n");
            Option();
        }
        public static void Option()
        {
            int choice;
            // Non-numeric input, or a number too large for int, just shows the menu again.
            try
            {
                choice = int.Parse(Console.ReadLine());
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                StartMethod();
                return;
            }
            // A number outside 1 to 6 matches no case, so Option returns, the calls unwind to Main
            // and the program ends.
            switch (choice)
            {
                case 1:
                    Display();
                    StartMethod();
                    break;
                case 2:
                    Add();
                    StartMethod();
                    break;
                case 3:
                    // Only the prompt is printed here, and Search reads the query line itself.
                    Console.WriteLine("Enter movie name:");
                    ms.Search();
                    StartMethod();
                    break;
                case 4:
                    ms.GetCsv();
                    Console.WriteLine("Exported");
                    StartMethod();
                    break;
                case 5:
                    ms.ClearAll();
                    StartMethod();
                    break;
                case 6:
                    Environment.Exit(0);
                    break;
            }
        }
        /// <summary>
        /// If the id or year fails to parse, the entry is abandoned without a message. Name and
        /// genre are taken as typed, even when empty.
        /// </summary>
        private static void Add()
        {
            Console.Write("Enter movie Id:");
            int id;
            if (!int.TryParse(Console.ReadLine(), out id))
            {
                return;
            }
            Console.Write("Enter movie Name:");
            string name = Console.ReadLine();
            Console.Write("Enter movie genere:");
            string genre=Console.ReadLine();
            Console.Write("Enter movie year:");
            int year;
            if (!int.TryParse(Console.ReadLine(), out year))
            {
                return;
            }
            Movie m= new Movie(id,name, genre, year);
            ms.Add(m);

        }

        private static void Display()
        {
            Movie[] movies = ms.Get();

            for (int i = 0; i < movies.Length; i++)
            {
                // The store is filled from index 0 with no gaps, so the first null marks the end
                // of the movies.
                if (movies[i] == null)
                {
                    return;
                }

                Console.WriteLine(movies[i].Id +" "+ movies[i].Name +" "+ movies[i].Genre  +" "+  movies[i].Year+" ");
               
            }
        }
            
        
    }

}
