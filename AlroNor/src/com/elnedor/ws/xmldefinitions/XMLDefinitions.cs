/*
 * A SOAP client for five remote operations that fetch style and publication-type definitions, each
 * given a program version number as a double. Like the feedback client, it derives from
 * SoapHttpClientProtocol with a document/literal wrapped binding. Every operation has a
 * synchronous method plus a Begin/End pair that sends the same request. Results come back as the
 * first element of the array from Invoke or EndInvoke and are cast to the declared type: a
 * StyleDescription array for the style list and a string for each download.
 */
namespace AlroNor.com.elnedor.ws.xmldefinitions {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="XMLDefinitionsSoap", Namespace="http://tempuri.org/")]
    public class XMLDefinitions : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public XMLDefinitions() {
            // All five operations go to this endpoint unless Url is changed on the instance before
            // a call.
            this.Url = "http://ws.service.example/ws/xmldefinitions.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestStyleList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public StyleDescription[] GetLatestStyleList(double programVersion) {
            // The operation name must equal this method's name, because the framework looks the
            // method up by name to read its SOAP attribute and parameter types.
            object[] results = this.Invoke("GetLatestStyleList", new object[] {
                        programVersion});
            // The cast holds because the reply is deserialized into this method's declared return
            // type.
            return ((StyleDescription[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetLatestStyleList(double programVersion, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking; callback runs when the reply arrives, and
            // asyncState comes back through the IAsyncResult's AsyncState.
            return this.BeginInvoke("GetLatestStyleList", new object[] {
                        programVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public StyleDescription[] EndGetLatestStyleList(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from BeginGetLatestStyleList; it waits for the reply
            // if needed and rethrows a fault raised by the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((StyleDescription[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadStyleDefinition", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadStyleDefinition(double programVersion, string filename) {
            // The two values go in this method's parameter order, version first and file name
            // second; swapping them would send each under the other's element.
            object[] results = this.Invoke("DownloadStyleDefinition", new object[] {
                        programVersion,
                        filename});
            // The result arrives as one string in the first slot.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadStyleDefinition(double programVersion, string filename, System.AsyncCallback callback, object asyncState) {
            // The same two arguments in the same order as the synchronous call.
            return this.BeginInvoke("DownloadStyleDefinition", new object[] {
                        programVersion,
                        filename}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadStyleDefinition(System.IAsyncResult asyncResult) {
            // Pairs only with an IAsyncResult returned by BeginDownloadStyleDefinition.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadPublicationTypesXML", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadPublicationTypesXML(double programVersion) {
            // Only the version number is sent, and the reply is one string.
            object[] results = this.Invoke("DownloadPublicationTypesXML", new object[] {
                        programVersion});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadPublicationTypesXML(double programVersion, System.AsyncCallback callback, object asyncState) {
            // Returns at once; the string is read later through EndDownloadPublicationTypesXML.
            return this.BeginInvoke("DownloadPublicationTypesXML", new object[] {
                        programVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadPublicationTypesXML(System.IAsyncResult asyncResult) {
            // Blocks until the reply to the matching Begin call is in, if it is not already.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadPublicationTypesXSD", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadPublicationTypesXSD(double programVersion) {
            // Same shape as DownloadPublicationTypesXML; only the operation name differs, and that
            // name alone selects the remote method.
            object[] results = this.Invoke("DownloadPublicationTypesXSD", new object[] {
                        programVersion});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadPublicationTypesXSD(double programVersion, System.AsyncCallback callback, object asyncState) {
            // The callback may run on another thread, so it should call
            // EndDownloadPublicationTypesXSD to collect the result.
            return this.BeginInvoke("DownloadPublicationTypesXSD", new object[] {
                        programVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadPublicationTypesXSD(System.IAsyncResult asyncResult) {
            // The first result slot holds the returned string.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadStylesXSD", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DownloadStylesXSD(double programVersion) {
            // Again a single version argument with a string result; the operation name must match
            // this method's name exactly.
            object[] results = this.Invoke("DownloadStylesXSD", new object[] {
                        programVersion});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDownloadStylesXSD(double programVersion, System.AsyncCallback callback, object asyncState) {
            // Unlike Invoke, BeginInvoke returns before the reply; the string comes from
            // EndDownloadStylesXSD.
            return this.BeginInvoke("DownloadStylesXSD", new object[] {
                        programVersion}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndDownloadStylesXSD(System.IAsyncResult asyncResult) {
            // Waits for the reply if needed, then casts the first result slot to string.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
