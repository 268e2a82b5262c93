using System;
using System.Collections.Generic;
using FenneDor.Data.Market;

namespace FenneDor.Data.User.Favorites
{
    /// <summary>
    /// A named watch list of instruments. Changes are made to Instruments directly; whoever makes
    /// them calls CollectionChanged (or Renamed after a new Name) so the views showing the list
    /// follow it.
    /// </summary>
    public class FavoritesCollection
    {
        private string name;
        private List<Instrument> instruments = new List<Instrument>();

        public event EventHandler CollectionChange;
        public event EventHandler Rename;

        public FavoritesCollection(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public List<Instrument> Instruments
        {
            get { return instruments; }
        }

        public void CollectionChanged()
        {
            EventHandler handler = CollectionChange;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Renamed()
        {
            EventHandler handler = Rename;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
