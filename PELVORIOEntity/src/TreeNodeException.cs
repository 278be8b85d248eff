using System;

namespace PELVORIO.Entity{
	public class TreeNodeException : Exception{
		//just a basic exception
		
		//this will be used to pass our exceptions all the way up
		//so that we will know what has happened when something goes wrong.
		//for example, adding a child to a leaf.
		public TreeNodeException(String message) : base(message){
		}
	}

}
