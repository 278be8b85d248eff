using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace PELVORIO.Entity{
	/// <summary>
    /// (Direct) Subclass of PELVORIOTreeNodes, contains other Folders or PELVORIOTreeNodes
    /// </summary>
	
	[Serializable()]
	public class Folder:PELVORIOTreeNode
	{
		private ArrayList children;
		
        /// <summary>
        /// Constructor
        /// Takes a Folders name and creates the folder
        /// </summary>
        /// <param name="name"></param>
		public Folder(String name):base(name)
		{
			this.children = new ArrayList();
		}
		
        /// <summary>
        /// Returns the children of the Folder, or null if it has none.
        /// </summary>
        /// <returns></returns>
		public override ArrayList GetChildren()
        {
			if(children.Count != 0)
				return this.children;
			else
				return null;
		}
		
        /// <summary>
        /// Returns the Node type, in this case, Folder
        /// </summary>
        /// <returns></returns>
		public override String GetNodeType(){
			return "Folder";
		}
		
		
        /// <summary>
        /// Adds a new PELVORIOTreeNode node to the Folder TreeNode
        /// </summary>
        /// <param name="treeNode"></param>
		public override void Add(PELVORIOTreeNode treeNode)
        {
			this.children.Add(treeNode);
		}
		
        /// <summary>
        /// Removes a node from the children of the Folder TreeNode
        /// </summary>
        /// <param name="treeNode"></param>
 		public override void Remove(PELVORIOTreeNode treeNode)
        {
			this.children.Remove(treeNode);
 		}
 		
        /// <summary>
        /// Renders itself as a string, basically the name.
        /// </summary>
        /// <returns>String that represents the folder</returns>
 		public override String ToString(){
			String s = "" + name;
			foreach(PELVORIOTreeNode node in children){
				node.ToString();
			}
			return s;
		}
 		/// <summary>
 		/// Sets the name of the container. This should only be called by the system class
 		/// containing our ITree.
 		/// </summary>
 		/// <param name="newName">The new name of the container.</param>
 		/// <exception cref="InvailidNameException">Thrown if the <tt>newName</tt> argument
 		/// is an invalid name for the container.</exception>
		public void SetName(String parentPath, String newName){
            System system = System.Instance();
            String newFullPathName = parentPath + "/" + newName;
            if(newName == null || newName.Equals("")) {
                throw new InvailidNameException( "Empty names are not valid" );
            }
            if( newName.Contains("?") || newName.Contains("/") || newName.Contains("\\") || newName.Contains("\"") ||
                newName.Contains( ":" ) || newName.Contains( ";" ) || newName.Contains( "=" ) || newName.Contains( "," ) ||
                newName.Contains( "<" ) || newName.Contains( ">" ) || newName.Contains( "{" ) || newName.Contains( "}" ) ||
                newName.Contains( "|" ) || newName.Contains( "&" ) || newName.Contains( "*" ) || newName.Contains( "'" ) ) {
                throw new InvailidNameException( "Invalid characters in name" );

            }

            system.RenameFolder(parentPath, this, newName);
            this.name = newName;
            this.fullName = newFullPathName;
		}
	}
}
