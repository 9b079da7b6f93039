namespace Chart.MelneDor {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum PaymentStatusType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        UnRegistered,
        
        /// <remarks/>
        Payed,
        
        /// <remarks/>
        Waiting,
        
        /// <remarks/>
        Expired,
    }
}
