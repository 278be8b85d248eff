using System;
using System.Linq;
using System.Collections;


namespace PELVORIO.Entity{
    /// <summary>
    /// TreeNode Abstract Class, Folder Extends it. 
    /// </summary>
	[Serializable()]
	public abstract class PELVORIOTreeNode
	{
        protected string name;
        protected string fullName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the TreeNode.</param>
        public PELVORIOTreeNode(string name) {
            this.name = name;
            this.fullName = name;
        }

        /// <summary>
        /// Return the type of the TreeNode.
        /// </summary>
        /// <returns> The type of the tree node</returns>
        public abstract String GetNodeType();

        /// <summary>
        /// Return a ArrayList of children
        /// </summary>
        /// <returns></returns>
        public abstract ArrayList GetChildren();

        /// <summary>
        /// Add the node to the TreeNode
        /// </summary>
		/// <param name="c"></param>
		public abstract void Add(PELVORIOTreeNode c);

        /// <summary>
        /// Remove the node from the TreeNode.
        /// </summary>
		/// <param name="c"></param>
		public abstract void Remove(PELVORIOTreeNode c);

        /// <summary>
        /// Returns the string representation of the node.
        /// </summary>
        /// <returns></returns>
        public abstract override String ToString();

        /// <summary>
        /// Returns the name of the treenode
        /// </summary>
        /// <returns></returns>
        public string GetName() {
            return this.name;
        }   
        public void SetFullName(String fullPathName)
        {
            this.fullName = fullPathName;
        }
        public string GetFullName() {
            return fullName;
        }
    }
}
