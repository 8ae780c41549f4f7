/*
 * These xUnit tests run the app as a child process, one or more times per test. Each run scripts
 * menu choices on standard input and then checks the printed text, the exit code or the files left
 * in the folder. Inputs end with choice 6 so the app leaves its menu loop. xUnit makes a new
 * instance per test, so each test gets its own empty folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace MovieLayerApp.Tests
{
    // Starts the built MovieLayerApp.dll as its users do, in a new empty working folder,
    // types menu choices on its standard input and reads what it prints and writes.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Choice 2 twice, each followed by id, title, genre and year, adds Inception as id 1 and
        /// Heat as id 2.
        /// </summary>
        const string AddTwo = "2\n1\nInception\nSciFi\n2010\n2\n2\nHeat\nCrime\n1995\n";

        readonly string folder = Directory.CreateTempSubdirectory("movielayerapp").FullName;

        public void Dispose()
        {
            // A recursive delete also removes files the app wrote, such as movie.txt or
            // movies.csv.
            Directory.Delete(folder, true);
        }

        string Run(string input)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "MovieLayerApp.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                // Closing input lets the app see end of input instead of waiting for more.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from stalling the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A crash or nonzero exit fails every test that calls Run.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void AddedMoviesAreDisplayed()
        {
            string output = Run(AddTwo + "1\n6\n");

            Assert.Contains("1 Inception SciFi 2010 \n2 Heat Crime 1995 \n", output);
        }

        [Fact]
        public void TextWhereANumberIsAskedShowsTheMenuAgainAndAddsNothing()
        {
            // Input is a blank, text and an oversized number as menu choices, then an add with a
            // text id and one with a text year.
            string output = Run("\nabc\n99999999999\n2\nAlien\n2\n3\nAlien\nSciFi\nlate\n" + AddTwo + "1\n6\n");

            Assert.Contains("6.Exit\n\n1 Inception SciFi 2010 \n2 Heat Crime 1995 \nSelect", output);
        }

        [Fact]
        public void MoviesAreKeptBetweenRuns()
        {
            // This run only adds and exits, so the second run must read the movies back from the
            // folder.
            Run(AddTwo + "6\n");

            Assert.Contains("1 Inception SciFi 2010 \n2 Heat Crime 1995 \n", Run("1\n6\n"));
        }

        [Fact]
        public void ExportWritesOneLinePerMovie()
        {
            Assert.Contains("Exported", Run(AddTwo + "4\n6\n"));

            Assert.Equal(new[] { "1,Inception,SciFi,2010", "2,Heat,Crime,1995" }, File.ReadAllLines(Path.Combine(folder, "movies.csv")));
        }

        [Fact]
        public void ClearAllLeavesNothingToDisplay()
        {
            Assert.DoesNotContain("Inception", Run(AddTwo + "5\n1\n6\n"));
            Assert.DoesNotContain("Inception", Run("1\n6\n"));
        }

        [Fact]
        public void ExitEndsWithCodeZero()
        {
            Assert.EndsWith("6.Exit\n\n", Run("6\n"));
        }

        [Fact]
        public void SearchShowsOnlyTheMatchingMovie()
        {
            string output = Run(AddTwo + "3\nHeat\n3\nMovie\n6\n");

            Assert.Contains("Movie found:Heat\nMovie Details\n2 Heat Crime 1995\n", output);
            Assert.DoesNotContain("Inception", output);
            // Splitting gives exactly two pieces only when "Movie found" appears once, so the
            // search for "Movie" matched nothing.
            Assert.Equal(2, output.Split("Movie found").Length);
        }

        [Fact]
        public void EmptyMovieFileGivesAnEmptyListThatTakesMovies()
        {
            File.WriteAllText(Path.Combine(folder, "movie.txt"), "");

            Assert.Contains("1 Inception SciFi 2010 \n2 Heat Crime 1995 \n", Run(AddTwo + "1\n6\n"));
        }

        [Fact]
        public void FullStoreTakesNoMoreMovies()
        {
            // This builds 101 adds, with ids 1 to 101 and titles M1 to M101.
            string adds = string.Concat(Enumerable.Range(1, 101).Select(i => "2\n" + i + "\nM" + i + "\nG\n2000\n"));

            string output = Run(adds + "1\n6\n");

            Assert.Contains("100 M100 G 2000 ", output);
            Assert.DoesNotContain("M101", output);
        }
    }
}
