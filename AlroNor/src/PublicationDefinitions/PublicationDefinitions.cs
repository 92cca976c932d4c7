using System;
using System.IO;
using System.Reflection;
using System.Xml;
using AlroNor.XML;

namespace AlroNor.PublicationDefinitions
{
	/// <summary>
	/// PublicationDefinitions is a class that holds a list of Publication Type Definitions (PubTypeDefinitionCollection)
	/// </summary>
	public class PublicationDefinitions
	{
        /// <summary>
        /// This is the shared instance behind Definitions. It stays null until the first read or an
        /// explicit Reload.
        /// </summary>
        private static PublicationDefinitions publicationDefinitions_;

		/// <summary>
		/// Publication type definitions
		/// </summary>
		public PubTypeDefinitionCollection PubTypeDefinitions;

        /// <summary>
        /// Date of last modification
        /// </summary>
        public DateTime LastModified;    // date of definition file

		#region Constructor
		/// <summary>
		/// Load xml nodes into this instance
		/// </summary>
		/// <param name="rootNode"></param>
		public PublicationDefinitions(XmlNode rootNode)
		{
			// LastModified is read from the root node's attribute, not from the file's timestamp.
			LastModified = XMLUtils.GetDateAttribute(rootNode, "LastModified");
			// Only child entries named "Publication" are collected into the definitions.
			PubTypeDefinitions = PubTypeDefinitionCollection.Create(rootNode, "Publication");
		}

		/// <summary>
		/// Empty publication definitions (for catching errors)
		/// </summary>
		public PublicationDefinitions()
		{
			// The collection is created so callers get an empty list rather than null.
			PubTypeDefinitions = new PubTypeDefinitionCollection();
		}

		/// <summary>
		/// Reload definitions from disk
		/// </summary>
		public static void Reload()
		{
			// The path comes from the assembly that called Reload, so the folder depends on which
			// assembly calls it first.
			string user = (new FileInfo(Assembly.GetCallingAssembly().Location)).Directory.FullName;
			string def = user + "\\XMLdefs\\PublicationTypes\\PublicationDefinitions.xml";
			// The folder is created before parsing so the expected location always exists. This
			// does not create the file.
			Directory.CreateDirectory(user + "\\XMLdefs\\PublicationTypes");

			// The shared instance is replaced as a whole, so earlier references to the old
			// collection keep the old data.
			publicationDefinitions_ = PublicationDefinitionsParser.ParseDefinitions(def);
		}

		#endregion

        /// <summary>
        /// Current publication definitions.
        /// </summary>
        static public PubTypeDefinitionCollection Definitions
        {
            get
            {
                // The first read triggers a load from disk, and later reads reuse the cached
                // instance until Reload is called again.
                if (publicationDefinitions_ == null)
                    Reload();
    
                return publicationDefinitions_.PubTypeDefinitions;
            }
        }
    }
}
