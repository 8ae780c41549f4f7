/*
 * Holds one movie's id, name, genre and year as values fixed at construction.
 */
using System;


namespace MovieLayerApp.Model
{
    /// <summary>
    /// Serializable lets MovieService's DataContractSerializer save and load the private fields,
    /// which matters because the properties have no setters.
    /// </summary>
    [Serializable]
    public class Movie
    {
        int _id;
        string _name;
        string _genre;
        int _year;

        public Movie() { }

        public Movie(int id, string name,string genre,int year)
        {
            _id= id;
            _name = name;
            _genre= genre;
            _year = year;
        }

       

        public int Id
        {
            get { return _id; }
        }
        public string Name
        {
            get { return _name; }
        }
        public string Genre
        {
            get { return _genre; }
        }

        public int Year
        {
            get { return _year; }
        }

        
    }
}
