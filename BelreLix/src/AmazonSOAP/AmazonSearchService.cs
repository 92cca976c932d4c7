namespace BelreLix.com.amazon.soap {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    // The client of Amazon's book search, with only what AmazonLookupForm and AmazonBookBrowser use.
    // SOAP 1.1 document/literal in the namespace http://soap.amazon.com; on Linux the request
    // reaches the stand-in stubs/WebServices through http_proxy.
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AmazonSearchBinding", Namespace="http://soap.amazon.com")]
    public class AmazonSearchService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public AmazonSearchService() {
            // Every new instance points to this endpoint; set Url afterwards to call a different
            // server.
            this.Url = "http://soap.amazon.com/onca/soap3";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://soap.amazon.com", RequestNamespace="http://soap.amazon.com", ResponseNamespace="http://soap.amazon.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductInfo PowerSearchRequest(PowerRequest PowerSearchRequest) {
            // No match at all comes back as a SOAP fault (SoapException) whose detail says "There
            // were no exact matches for the search", not as an empty list.
            object[] results = this.Invoke("PowerSearchRequest", new object[] {
                        PowerSearchRequest});
            return ((ProductInfo)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.amazon.com")]
    public class PowerRequest {
        
        /// <remarks/>
        // The query: "(field:value)" terms joined with AND, OR and NOT; fields asin, title, author,
        // publisher, subject, keywords, pubdate.
        public string power;
        
        /// <remarks/>
        // The catalogue to search; "books".
        public string mode;
        
        /// <remarks/>
        public string tag;
        
        /// <remarks/>
        // "lite" or "heavy".
        public string type;
        
        /// <remarks/>
        public string devtag;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.amazon.com")]
    public class ProductInfo {
        
        /// <remarks/>
        // One entry for each book found.
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Details[] Details;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://soap.amazon.com")]
    public class Details {
        
        /// <remarks/>
        // The book's page on the web.
        public string Url;
        
        /// <remarks/>
        // The ISBN-10 for books.
        public string Asin;
        
        /// <remarks/>
        public string ProductName;
        
        /// <remarks/>
        // One "Last, Given" entry for each author.
        [System.Xml.Serialization.XmlArrayItemAttribute("Author", IsNullable=false)]
        public string[] Authors;
        
        /// <remarks/>
        public string ReleaseDate;
        
        /// <remarks/>
        // The publisher.
        public string Manufacturer;
        
        /// <remarks/>
        public string ImageUrlMedium;
    }
}
