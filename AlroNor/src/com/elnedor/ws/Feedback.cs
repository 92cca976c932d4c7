/*
 * A SOAP client for one remote operation that submits a feedback report and returns a bool. It
 * builds on SoapHttpClientProtocol, with attributes declaring a document/literal wrapped binding.
 * Each call passes the method's arguments, in order, to Invoke or BeginInvoke under the operation
 * name. The synchronous method and the Begin/End pair send the same message; Begin returns an
 * IAsyncResult that must be passed to End to get the result.
 */
namespace AlroNor.com.elnedor.ws {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FeedbackSoap", Namespace="http://tempuri.org/")]
    public class Feedback : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Feedback() {
            // Every call goes to this endpoint unless a caller changes Url first.
            this.Url = "http://ws.service.example/ws/feedback.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitFeedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SubmitFeedback(string regCode, string name, string email, FeedbackType feedbackType, string feedback, bool responseRequested, string stackTrace, string buildNumber, string systemInformation) {
            // The array order must follow this method's parameter order, since values are mapped
            // to the message by position; the name must match this method, whose attribute
            // supplies the action and namespaces.
            object[] results = this.Invoke("SubmitFeedback", new object[] {
                        regCode,
                        name,
                        email,
                        feedbackType,
                        feedback,
                        responseRequested,
                        stackTrace,
                        buildNumber,
                        systemInformation});
            // The single return value arrives as the first array element and is unboxed to bool.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubmitFeedback(string regCode, string name, string email, FeedbackType feedbackType, string feedback, bool responseRequested, string stackTrace, string buildNumber, string systemInformation, System.AsyncCallback callback, object asyncState) {
            // Uses the same operation name, so the request is described by the synchronous
            // method's attribute.
            return this.BeginInvoke("SubmitFeedback", new object[] {
                        regCode,
                        name,
                        email,
                        feedbackType,
                        feedback,
                        responseRequested,
                        stackTrace,
                        buildNumber,
                        systemInformation}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndSubmitFeedback(System.IAsyncResult asyncResult) {
            // Waits for the call started by BeginSubmitFeedback if it has not finished, and
            // rethrows any fault that call raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}
