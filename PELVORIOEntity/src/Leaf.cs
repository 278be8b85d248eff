using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace PELVORIO.Entity{    
    /// <summary>
    /// A Container with no Children
    /// </summary>
    /// 
	[Serializable()]
	public class Leaf:PELVORIOTreeNode
	{
		/// <summary>
		/// PUBLIC CONSTRUCTORS
		/// </summary>
		/// 
		public Leaf(String name):base(name){}

        /// <summary>
        /// Returns "Leaf"
        /// </summary>
        /// <returns>"Leaf"</returns>
		public override String GetNodeType(){
			return "Leaf";
		}

        /// <summary>
        /// Should never be called
        /// Throws an Exception because Leaves cannot have children
        /// </summary>
        /// <returns></returns>
        /// 
        public override ArrayList GetChildren()
        {
			throw new TreeNodeException("A List Does not have Children");
		}

        /// <summary>
        /// Should never be called
        /// Throws an Exception because Leaves cannot have children
        /// </summary>
        /// <param name="c"></param>
		public override void Add(PELVORIOTreeNode c) {
			throw new TreeNodeException("Cannot remove from a leaf");
		}

        /// <summary>
        /// Should never be called
        /// Throws an Exception because Leaves cannot have children
        /// </summary>
        /// <param name="c"></param>
		public override void Remove(PELVORIOTreeNode c) {
			throw new TreeNodeException("Cannot remove from a leaf");			
		}
		
        /// <summary>
        /// Sets the name of this leaf node. This should only be called by the 
        /// system package class.
        /// </summary>
        /// <param name="parentPath">The parent path name of this item, which is totally the full path name.</param>
        /// <param name="givenName">The given name of this Item</param>
        /// 
        public void SetName(String parentPath, String givenName){
            System system = System.Instance();
            String oldFullPathName = parentPath + "/" + name;
            String newFullPathName = parentPath + "/" + givenName;
            String oldName = name;

            if(givenName == "" || givenName == null) {
                throw new InvailidNameException("Cannot rename " + oldName);
            }

            PELVORIOTreeNode oldLeaf = system.RemoveLeafToIDictionary(parentPath, oldFullPathName, givenName);
            if(oldLeaf != null) {
                this.name = givenName;
                this.fullName = newFullPathName;
                
                try {
                    system.AddLeafToIDictionary(parentPath, oldLeaf);                    
                }
                catch(ArgumentException) {
                    this.name = oldName;
                    this.fullName = oldFullPathName;
                    system.AddLeafToIDictionary(parentPath, oldLeaf);
                    throw new InvailidNameException("Cannot rename " + oldName);
                }
            }
            else {
                throw new TreeNodeException("No such a container exists in the path \"" + oldFullPathName + "\".");
            }
        }
		/// <summary>
		/// GETTERS/SETTERS
		/// </summary>
		/// 
		public String GetName() {return name;}
        public String GetFullName() { return fullName; }

        /// <summary>
        /// Returns the string representation of this node, basically the name.
        /// </summary>
        /// <returns>The string representation of this node</returns>
		public override string ToString() {
			return "" + name;
		}

	}
	
}
