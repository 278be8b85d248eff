/*
 * Each picture's content lives as a .jpg file under the content directory that SystemConfig
 * supplies. Its file name comes from a running image counter kept by System, and an Item records
 * that path along with a comment, a creation time, and links to one Category and one Student. The
 * constructors either copy an existing file into that directory or save an in-memory Image there.
 * The internal SetCategory and SetStudent setters detach the item from its previous owner by name
 * before storing the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;

namespace PELVORIO.Entity{
	/// <summary>
	/// A picture with its comment, creation time, category and student.
	/// </summary>
	[Serializable()]
	public class Item
	{
        private String Name;
        private String PermanentComment;
        private String ContentLink;
        private DateTime TimeCreated;
        private Category Cate;
        private Student Stud;

		
		public String GetPermanentComment(){return this.PermanentComment;}
		public void SetPermanentComment(String comment){this.PermanentComment = comment;}

        public DateTime GetTime() { return this.TimeCreated; }
        public void SetTime(DateTime time) { this.TimeCreated = time; }

		
		public String GetName(){return this.Name;}
		

        /// <summary>
        /// Loads the file only when the link contains ".jpg"; a missing file or any other link
        /// gives null instead of an Image.
        /// </summary>
        public object GetContent()
        {
            FileInfo fileInfo = null;
            Image image;
            try
            {
                if (this.ContentLink.Contains(".jpg"))
                {
                    Console.Error.WriteLine("got here");
                    fileInfo = new FileInfo(this.ContentLink);
                    Console.Error.WriteLine(fileInfo.FullName);
                    image = Image.FromFile(this.ContentLink);
                    Console.Error.WriteLine("Size of File is : " + image.Size);

                    return image;
                }
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            return null;
        }
        /// <summary>
        /// Both the item's Name and its file name come from the System image counter, so any name
        /// set earlier is replaced. For example, a counter of 7 gives Name "7" and a link of
        /// "&lt;content path&gt;/7.jpg", after which System is asked to advance the counter.
        /// </summary>
        internal void SetContentLink(String extension) {
            SystemConfig config = SystemConfig.Instance();
            String directory = config.GetSaveItemContentPath() + Path.DirectorySeparatorChar;
            String name = System.Instance().getNumberImages().ToString();
            this.Name = name;
            this.ContentLink = directory+Name + extension;
            System.Instance().incrementNumberImages();
        }
        public String GetContentLink() {
            return this.ContentLink;
        }
        public void SetContent(String fileLink)
        {
        
        }

        /// <summary>
        /// Only Image or Bitmap content is written; any other object is ignored without error.
        /// </summary>
        public void SetContent(object content)
        {
            if (content is Image || content is Bitmap)
            {
                if (GetContentLink() == null)
                {
                    SetContentLink(".jpg");
                }
                String fileLink = GetContentLink();

                FileInfo f = new FileInfo(fileLink);
                // Refuses to overwrite an existing file at the link rather than replacing its
                // picture.
                if (f.Exists)
                    throw new Exception("Image with the same Name Already Exists");
                Console.Error.WriteLine(f.FullName);
                ((Image)content).Save(f.FullName);
            }
        }

		public Category GetCategory(){ return this.Cate;}
		/// <summary>
		/// Category.Add calls this, so an item added to a new category is first removed from its
		/// old one under its current Name.
		/// </summary>
		internal void SetCategory(Category cat){
            if(Cate != null)
                Cate.Remove(Name);
            Cate = cat;
		}

		public Student GetStudent(){ return Stud;}
		internal void SetStudent(Student st){
			if(Stud!=null)
				Stud.Remove(Name);
			Stud = st;
		}

        /// <summary>
        /// SetContentLink must run before File.Copy because it produces the destination path.
        /// </summary>
        public Item( String name, String pathToContent) {
            this.Name = name;
            this.SetContentLink(".jpg");
            
            File.Copy(pathToContent, this.ContentLink);
            this.TimeCreated = DateTime.Now;
        }
        public Item(String name, Object content)
        {
            if (content is String)
            {
                FileInfo fileInfo = new FileInfo((String)content);
                // A file of the same name already in the content directory is reused as is, and
                // nothing is copied.
                if (File.Exists(SystemConfig.Instance().GetSaveItemContentPath() + Path.DirectorySeparatorChar+fileInfo.Name)) {
                    this.ContentLink = SystemConfig.Instance().GetSaveItemContentPath() + Path.DirectorySeparatorChar+fileInfo.Name;
                    this.TimeCreated = DateTime.Now;
                    this.Name = name;
                }
                else {
                    this.SetContentLink(".jpg");
                    File.Copy((String)content, this.ContentLink);
                }
                this.TimeCreated = DateTime.Now;
                this.SetContent(content);
                return;
            }
            // Image content gets a fresh counter-based link and is then saved to that file by
            // SetContent.
            if (content is Image || content is Bitmap) {
                    this.SetContentLink(".jpg");
                    Console.Error.WriteLine(this.GetContentLink());
                    this.SetContent(content);
                    this.TimeCreated = DateTime.Now;
                    return;
            }
            throw new Exception(" Not handble Content Format. ");
        }
	}
}
