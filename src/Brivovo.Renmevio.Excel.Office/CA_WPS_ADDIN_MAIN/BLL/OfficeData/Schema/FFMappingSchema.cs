namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class FFMapping
    {
        private FFMappingFunction[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Function", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FFMappingFunction[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
