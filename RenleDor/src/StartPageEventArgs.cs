/*
 * Event argument types and delegates for navigation requests and for document selection. A
 * navigation carries a kind, and depending on that kind it also carries either a bitmap name or a
 * URL.
 */
using System;

namespace RenleDor
{
	public enum NavEventType
	{
		LoadControl,
		LoadUrl,
        LoadStartPage,
        LoadHowDoIControl
    }
    
	public class StartPageEventArgs : EventArgs
	{
	    public NavEventType EventType;
		public string Bitmap;
		public string Url;
		
		/// <summary>
		/// The destination goes into Bitmap only for LoadControl and into Url only for LoadUrl;
		/// LoadStartPage and LoadHowDoIControl leave both null.
		/// </summary>
		public StartPageEventArgs(NavEventType eventType, string destination)
		{
			EventType = eventType;
			
			if (eventType == NavEventType.LoadControl)
				Bitmap = destination;
			
			if (eventType == NavEventType.LoadUrl)
				Url = destination;
		}
	}
	
	public delegate void NavEventHandler(object sender, StartPageEventArgs e);
    
    public class DocumentSelectedEventArgs
    {
        public AlroNor.MRUDocumentType DocType;
        public string Path;

        public DocumentSelectedEventArgs(string path, AlroNor.MRUDocumentType docType)
        {
            Path = path;
            DocType = docType;
        }
    }

    public delegate void DocumentSelectedEventHandler(object sender, DocumentSelectedEventArgs args);
}
