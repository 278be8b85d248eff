using System;
using System.Collections.Generic;
using PELVORIO;

namespace PELVORIO.Entity{
	/// <summary>
	/// A named leaf holding Items.
	/// </summary>
	[Serializable()]
	public class Category:Leaf, IContainer
	{
		private IDictionary<String,Item> Items;
		
		/// <summary>
		/// PUBLIC CONSTRUCTORS
		/// </summary>
		public Category(String name):base(name){
			Items = new Dictionary<String,Item>(StringComparer.OrdinalIgnoreCase);
		}
		
		/// <summary>
        /// Returns a Collection of Items
		/// </summary>
		/// <returns></returns>
		public ICollection<Item> GetItems()
        {
			return Items.Values;
		}
		
		/// <summary>
		/// Adds and notifies the Item to the Category.
		/// </summary>
		/// <param name="item"></param>
		public void Add(Item item){
            if (item.GetName().Equals("")) {
                throw new InvailidNameException("Cannot add an item without a name to a Category");
            }
            if (Items.ContainsKey(item.GetName().ToLower())) {
                throw new DuplicatedNameException("Category already has item with name " + item.GetName() + ".");
            }

			Items.Add(item.GetName(),item);
			item.SetCategory(this);
		}

        /// <summary>
        /// This should only be called by the System package containing the 
        /// the list of categories.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <exception cref="InvailidNameException">Thrown if the name is invalid ie empty or duplicated</exception>
        public void SetName(String path, String name)
        {
            base.SetName(path, name);
        }
		/// <summary>
		/// GETTERS/SETTERS
		/// </summary>
		/// 
		public String GetName(){return base.GetName();}
        internal void Remove(String name){
            Items.Remove(name);
        }
        internal void Remove(Item item) {
            Items.Remove(item.GetName());
        }
        public bool contains(Item item){
        	if(Items.ContainsKey(item.GetName()))
        		return true;
        	return false;
        }
    }
}
