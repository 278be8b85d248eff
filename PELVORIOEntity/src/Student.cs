/*
 * Models a named leaf that also holds items. Both the constructor and SetName reject an empty
 * name, or one containing any of a fixed set of punctuation characters, by throwing
 * InvailidNameException. Items are kept in a dictionary keyed by item name that ignores case. Add,
 * contains and the Remove overloads therefore all match names case-insensitively, and Add links
 * each accepted item back to this student.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELVORIO.Entity
{
    [Serializable]
    public class Student : Leaf, IContainer
    {
        private IDictionary<string, Item> Items;

        /// <summary>
        /// The base constructor receives the name before the checks below run, so a rejected name
        /// reaches the base class first and only then does this constructor throw.
        /// </summary>
        public Student(string givenName)
            : base(givenName)
        {
            if (givenName == null || givenName == "")
            {
                throw new InvailidNameException("Empty name is not allowed");
            }

            if (ContainInvalidChar(givenName))
            {
                throw new InvailidNameException("Student name cannot contain invalid characters");
            }

            // OrdinalIgnoreCase makes "Essay" and "essay" one key, which the duplicate check in
            // Add and the lookup in contains rely on.
            Items = new Dictionary<string, Item>(StringComparer.OrdinalIgnoreCase);
        }

        public void SetName(string parentPath, string givenName)
        {
            if (givenName == null || givenName == "")
            {
                throw new InvailidNameException("Empty name is invalid");
            }

            if (ContainInvalidChar(givenName))
            {
                throw new InvailidNameException("Invalid Characters in name");
            }
            base.SetName(parentPath, givenName);
        }

        /// <summary>
        /// Each listed character is a substring test. Letters and spaces pass, so "Pupil One" is
        /// accepted, while "Pupil-One", "Pupil_One" or "Pupil.One" is rejected.
        /// </summary>
        private bool ContainInvalidChar(string givenName)
        {
            return givenName.Contains("?") || givenName.Contains("/")
                || givenName.Contains("\\") || givenName.Contains("\"") || givenName.Contains(":")
                || givenName.Contains(";") || givenName.Contains("=") || givenName.Contains(",")
                || givenName.Contains("<") || givenName.Contains(">") || givenName.Contains("{")
                || givenName.Contains("}") || givenName.Contains("|") || givenName.Contains("&")
                || givenName.Contains("*") || givenName.Contains("'") || givenName.Contains("~")
                || givenName.Contains("!") || givenName.Contains("@") || givenName.Contains("#")
                || givenName.Contains("$") || givenName.Contains("%") || givenName.Contains("^")
                || givenName.Contains("_") || givenName.Contains("-") || givenName.Contains("+")
                || givenName.Contains("[") || givenName.Contains("]") || givenName.Contains(".")
                || givenName.Contains("`");
        }

        public ICollection<Item> GetItems()
        {
            return Items.Values;
        }

        public void Add(Item item)
        {
            if (item.GetName().Equals(""))
            {
                throw new InvailidNameException("Cannot associate an item without a name to a student.");
            }

            // With an item "Essay" already stored, adding "essay" throws DuplicatedNameException,
            // because the comparer ignores case.
            if (Items.ContainsKey(item.GetName().ToLower()))
            {
                throw new DuplicatedNameException("Student already has item with name " + item.GetName() + ".");
            }

            Items.Add(item.GetName(),item);
            // The back-link is set only after the item is stored, so an item rejected above is not
            // linked to this student.
            item.SetStudent(this);
        }


        public bool contains(Item item)
        {
            if (Items.ContainsKey(item.GetName()))
            {
                return true;
            }

            return false;
        }
        
        public void RemoveCorruptItem(Item item)
        {
            Remove(item);
        }

        /// <summary>
        /// Removing a name that isn't present leaves the dictionary unchanged and does not throw.
        /// </summary>
        internal void Remove(string name)
        {
            Items.Remove(name);
        }

        internal void Remove(Item item)
        {
            Items.Remove(item.GetName());
        }


    }
}
