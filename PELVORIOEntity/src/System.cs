/*
 * Keeps the whole node tree as one process-wide object, alongside a table of portfolio names and a
 * counter for the next image file number. Its Hashtable maps lowercase slash-separated paths such
 * as "system/student/ann" to tree nodes. Construction first tries LoadSystem to read the saved
 * tables from binary files, falls back to a fresh root with Category and Student folders, and then
 * derives the counter from the .jpg files on disk. Add registers a node under its path key and
 * attaches it to its parent node, while the rename helpers adjust only the keys. GetTreeViewRoot
 * walks the paths recursively to build a Windows Forms TreeNode hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace PELVORIO.Entity
{
    [Serializable]
    public class System
    {
        /// <summary>
        /// Created lazily by Instance; GetTreeViewRoot also reads it directly.
        /// </summary>
        private static System objectInstance;
        private IDictionary portfolioNames;
        /// <summary>
        /// Flat path index of every node. Keys are lowercased with '/' between names, and the root
        /// sits under its bare name.
        /// </summary>
        private IDictionary TreeNodes;
        private SystemConfig config;
        private Folder root;
        private string portfolioNamesFileName;
        private string nextImageNumberFileName;
        /// <summary>
        /// Number for the next image file: one more than the largest numeric .jpg name found at
        /// startup.
        /// </summary>
        private int nextImageNumber;

        protected System()
        {
            config = SystemConfig.Instance();
            portfolioNamesFileName = "PortfolioNames";
            nextImageNumberFileName = "confdata";
            root = new Folder("System");
            // LoadSystem also creates the save directories, which setNextImageNumber needs before
            // it lists image files. If any read fails, the default tree is built instead.
            if (!LoadSystem())
            {
                TreeNodes = new Hashtable();
                // An empty parent path isn't found, so Add stores the root at key "system" with no
                // parent. The next two calls find "system", store "system/category" and
                // "system/student", and attach each to the root.
                AddFolder("", root);
                AddFolder(root.GetName(), new Folder("Category"));
                AddFolder(root.GetName(), new Folder("Student"));
                portfolioNames = new Hashtable();
            }
            setNextImageNumber();
        }

        private void setNextImageNumber()
        {
            nextImageNumber = 0;
            string directoryPath = config.GetSaveItemContentPath();
            Console.Error.WriteLine(directoryPath);

            DirectoryInfo d = new DirectoryInfo(directoryPath);
            FileInfo[] files = d.GetFiles();
            int largest = 0;
            foreach (FileInfo f in files)
            {
                string fileName = f.Name;//Name is relative path 
                Console.Error.WriteLine("Full Name" + f.FullName);
                Console.Error.WriteLine("Relative Name " + fileName); 
                // Only names containing ".jpg" count, and the match is case-sensitive. For
                // "12.jpg" the part before the first dot, 12, is parsed; a first part that isn't a
                // number fitting a 16-bit integer makes Convert.ToInt16 throw.
                if (f.Name.Contains(".jpg"))
                {
                    string[] split = fileName.Split('.');
                    Console.Error.WriteLine("Split Name  " + split[0]);
                    int fileNum = Convert.ToInt16(split[0]);
                    if (fileNum > largest)
                    {

                        largest = fileNum;
                    }
                }
            }
            // With no images this yields 1; with 3.jpg and 12.jpg it yields 13.
            nextImageNumber = largest+ 1;

        }

        internal void incrementNumberImages()
        {
            // Only the in-memory counter moves; at the next start it is recomputed from the files.
            nextImageNumber++;
        }

        internal int getNumberImages()
        {
            return nextImageNumber;
        }


        private void SetInitialInfoForTesting()
        {
            Student Student1 = new Student("Pupil One");
            Student Student2 = new Student("Pupil Two");
            Student Student3 = new Student("Pupil Three");

            Folder folder1 = new Folder("Handwriting");
            Folder folder2 = new Folder("Drawings");

            Category category1 = new Category("November");
            Category category2 = new Category("December");
            Category category3 = new Category("January");
            Category category4 = new Category("December");
            Category category5 = new Category("January");

            AddStudent(root.GetName() + "/Student", Student1);
            AddStudent(root.GetName() + "/Student", Student2);
            AddStudent(root.GetName() + "/Student", Student3);

            AddFolder(root.GetName() + "/Category", folder1);
            AddFolder(root.GetName() + "/Category", folder2);

            AddCategory(root.GetName() + "/Category/Handwriting", category1);
            AddCategory(root.GetName() + "/Category/Handwriting", category2);
            AddCategory(root.GetName() + "/Category/Handwriting", category3);

            AddCategory(root.GetName() + "/Category/Drawings", category4);
            AddCategory(root.GetName() + "/Category/Drawings", category5);
        }

        public static System Instance()
        {
            // The first call runs the constructor, with its loading and disk scan, and later calls
            // return the same object. GetTreeViewRoot relies on this field being set.
            if (objectInstance == null)
            {
                objectInstance = new System();
            }

            return objectInstance;
        }

        public void SaveSystem()
        {
            // The tree is written to a file named after the root, "System", inside the
            // serializable save path.
            string treeFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + root.GetName();
            FileStream filestrm = new FileStream(treeFile, FileMode.Create);
            BinaryFormatter binaryfmt = new BinaryFormatter();
            binaryfmt.Serialize(filestrm, TreeNodes);
            filestrm.Close();

            string confFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + nextImageNumberFileName;
            FileStream cstream = new FileStream(confFile, FileMode.Create);
            BinaryFormatter cfmt = new BinaryFormatter();
            binaryfmt.Serialize(cstream, TreeNodes);
            cstream.Close();

            string saveFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + portfolioNamesFileName;

            FileStream filestrmFile = new FileStream(saveFile, FileMode.Create);
            // When there are no portfolio names, the file is still created but left empty.
            if (portfolioNames != null)
            {
                cfmt.Serialize(filestrmFile, portfolioNames);
            }
            filestrmFile.Close();
        }

        public Category GetCategory(string path)
        {
            // An unknown path gives a null node, which isn't a Folder, so this check passes and
            // the cast returns null. A leaf that isn't a Category makes the cast throw
            // InvalidCastException.
            if (isFolder(path))
            {
                throw new Exception("This node is not a Category. ");
            }

            return (Category)GetNode(path);
        }

        public Student GetStudent(string path)
        {
            if (isFolder(path))
            {
                throw new Exception("This node is not a Student. ");
            }

            return (Student)GetNode(path);
        }

        public Folder GetFolder(string path)
        {
            // A missing path also fails here, because null is not a Folder.
            if (!(isFolder(path)))
            {
                throw new ArgumentException("Not a Folder");
            }

            return (Folder)GetNode(path);
        }

        public bool isFolder(string path)
        {
            if (GetNode(path) is Folder)
                return true;

            return false;
        }

        public void AddCategory(string path, Category category)
        {
            Add(path, category);
        }

        public void AddStudent(string path, Student student)
        {
            Add(path, student);
        }

        public void AddFolder(string path, Folder folder)
        {
            Add(path, folder);
        }

        internal void Add(string path, PELVORIOTreeNode node)
        {
           
            // Lowercasing here and in GetNode makes paths case-insensitive: "System/Student" and
            // "system/student" name the same entry.
            path = path.ToLower();
            // A parent path that isn't in the table means a top-level node, stored under its own
            // name only and attached to nothing. This is how the root is registered with an empty
            // path.
            if (GetNode(path) == null)
            {
                TreeNodes.Add(node.GetName().ToLower(), node);
            }
            else
            {
                // A key that is already taken makes Hashtable.Add throw ArgumentException before
                // the parent's Add runs, so the parent's children stay unchanged.
                TreeNodes.Add(path + "/" + node.GetName().ToLower(), node);
                GetNode(path).Add(node);
            }
        }

        internal PELVORIOTreeNode RemoveLeafToIDictionary(string parentPath, string path, string leafName)
        {
            PELVORIOTreeNode oldLeaf = null;
            parentPath = parentPath.ToLower();
            path = path.ToLower();
            if (findNode(path))
            {
                // Folders are never removed here; the call returns null for them and for missing
                // paths. Only the table entry goes, and the parent node's child list is not
                // touched.
                if (!isFolder(path))
                {
                    oldLeaf = (PELVORIOTreeNode)TreeNodes[path];
                    TreeNodes.Remove(path);
                }
            }
            return oldLeaf;
        }

        internal void AddLeafToIDictionary(string parentPath, PELVORIOTreeNode leaf)
        {
            parentPath = parentPath.ToLower();
            // The leaf becomes findable by path but is not added to any parent node. An existing
            // key throws ArgumentException.
            TreeNodes.Add(parentPath + "/" + leaf.GetName().ToLower(), leaf);
        }

        internal void RenameFolder(string parentPath, Folder folder, string newName)
        {
            // Only table keys change here; the folder object's own name is not updated. A null
            // folder is ignored.
            if (folder == null) return;

            // Both paths are lowercased as a whole, so parentPath need not be lowercase already.
            string oldPath = (parentPath + "/" + folder.GetName()).ToLower();
            string newPath = (parentPath + "/" + newName).ToLower();
            TreeNodes.Remove(oldPath);
            try
            {
                TreeNodes.Add(newPath, folder);
            }
            catch (ArgumentException)
            {
                // The old key is restored so the folder stays reachable before the clash is
                // reported.
                TreeNodes.Add(oldPath, folder);
                throw new InvailidNameException("Cannot rename " + folder.GetName());
            }
            // The folder's contents move to keys under its new path.
            foreach (string key in new ArrayList(TreeNodes.Keys))
            {
                // Looping over a copy of the keys lets the table change inside the loop. The
                // trailing '/' keeps a sibling sharing a prefix, like "drawings2" next to
                // "drawings", from moving. With old "system/category/drawings" and new
                // "system/category/art", "system/category/drawings/january" becomes
                // "system/category/art/january".
                if (key.StartsWith(oldPath + "/"))
                {
                    object node = TreeNodes[key];
                    TreeNodes.Remove(key);
                    TreeNodes[newPath + key.Substring(oldPath.Length)] = node;
                }
            }
        }

        internal bool findNode(string path)
        {
            return TreeNodes.Contains((path.ToLower()));
        }

        private PELVORIOTreeNode GetNode(string path)
        {
            // A missing key gives null from the Hashtable indexer rather than an exception, which
            // Add, isFolder and the Get methods rely on.
            return (PELVORIOTreeNode)TreeNodes[(path.ToLower())];
        }

        private bool LoadSystem()
        {
            FileStream filestrm = null;
            try
            {
                // The directories are created before any file is opened, so they exist even when
                // the reads below fail.
                String directory = SystemConfig.Instance().GetSaveDirectoryPath();
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                if (!Directory.Exists(SystemConfig.Instance().GetSaveItemContentPath()))
                {
                    Directory.CreateDirectory(SystemConfig.Instance().GetSaveItemContentPath());
                }

                if (!Directory.Exists(SystemConfig.Instance().GetSaveSerializablePath()))
                {
                    Directory.CreateDirectory(SystemConfig.Instance().GetSaveSerializablePath());
                }


                string treeFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + root.GetName();
                filestrm = new FileStream(treeFile, FileMode.Open);
                BinaryFormatter binaryfmt = new BinaryFormatter();
                TreeNodes = (Hashtable)binaryfmt.Deserialize(filestrm);
                filestrm.Close();

                string confFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + nextImageNumberFileName;
                filestrm = new FileStream(confFile, FileMode.Open);
                binaryfmt = new BinaryFormatter();
                TreeNodes = (Hashtable)binaryfmt.Deserialize(filestrm);
                filestrm.Close();

                string saveFile = config.GetSaveSerializablePath() + Path.DirectorySeparatorChar + portfolioNamesFileName;
                filestrm = new FileStream(saveFile, FileMode.Open);
                binaryfmt = new BinaryFormatter();
                portfolioNames = (IDictionary)binaryfmt.Deserialize(filestrm);
                filestrm.Close();
            }
            catch (InvalidCastException)
            {
                // Any failure, including a missing first file when nothing has been saved yet,
                // returns false so the constructor builds the default tree.
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (SerializationException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Closes a stream that was left open when a read threw; closing a FileStream that
                // is already closed has no effect.
                if (filestrm != null)
                    filestrm.Close();
            }
            return true;
        } 
        public void AddPortfolioName(string name)
        {
            if (name == null || name == "")
            {
                throw new InvailidNameException("Invalid portfolio name");
            }
            
            // Keys are lowercased while values keep the caller's casing. So "Art" and "art" clash,
            // and Hashtable.Add throws ArgumentException for the second.
            portfolioNames.Add(name.ToLower(), name);
           
        }

        public void DeletePortfolioName(string name)
        {
            if (name == null || name == "")
            {
                throw new InvailidNameException("Invalid portfolio name");
            }

            // Deleting a name that isn't stored does nothing.
            if (portfolioNames.Contains(name.ToLower()))
            {
                portfolioNames.Remove(name.ToLower());
            }
        }

        public ICollection GetPortfolioNames()
        {
            // Returns the names in the casing they were added with.
            return portfolioNames.Values;
        }

        /**
         * This method will return the root TreeNode to populate the TreeView
         */
        public TreeNode GetTreeViewRoot()
        {
            TreeNode TreeViewRoot = new TreeNode("System");
            // Starts from the root's path, which the lookup lowercases to match the stored key
            // "system".
            objectInstance.PopulateChildren(TreeViewRoot, "System");
            return TreeViewRoot;
        }

        private void PopulateChildren(TreeNode Parent, string parentPath)
        {
            // If the path isn't in the table, GetNode returns null. The NullReferenceException
            // from calling a method on it is caught below, so that branch simply gets no children.
            PELVORIOTreeNode ParentNode = GetNode(parentPath);
            try
            {
                // Only folders are expanded; a leaf gets nothing under its tree node.
                if (ParentNode.GetNodeType().Equals("Folder"))
                {
                    ArrayList children = ParentNode.GetChildren();

                    for (int i = 0; i < children.Count; i++)
                    {
                        // At the root level, a child named exactly "Portfolio" is left out of the
                        // view.
                        if( !(parentPath.Equals(root.GetName()) && ((PELVORIOTreeNode)children[i]).GetName().Equals( "Portfolio"))){

                        // Paths are built from the nodes' original-case names; GetNode lowercases
                        // them, so lookups still match the stored keys.
                        string path = parentPath + "/" + ((PELVORIOTreeNode)children[i]).GetName();

                        TreeNode tnode = new TreeNode(((PELVORIOTreeNode)children[i]).GetName());

                        Parent.Nodes.Add(tnode);

                        Console.Error.WriteLine(tnode.Nodes.ToString());

                        PopulateChildren(Parent.Nodes[i], path);
                        }
                    }
                    
                }
            }
            catch (NullReferenceException)
            {
                
            }

        }
    }

    /// <summary>
    /// Thrown when a name is empty, contains a rejected character, clashes in a folder rename, or
    /// is an empty portfolio name.
    /// </summary>
    public class InvailidNameException : Exception
    {public InvailidNameException()
        {
        
        }
        public InvailidNameException(string msgs)
            :base(msgs)
        {
        }
    }

    /// <summary>
    /// Thrown by Student.Add when the student already holds an item with the same name, ignoring
    /// case.
    /// </summary>
    public class DuplicatedNameException : Exception
    {
        public DuplicatedNameException()
        {

        }
        public DuplicatedNameException(string msgs)
            :base(msgs)
        {

        }
    }
}
