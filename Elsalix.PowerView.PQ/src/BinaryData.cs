namespace Elsalix.PowerView.PQ {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class BinaryData : System.ComponentModel.INotifyPropertyChanged {
        
        private Compression _compressionField;
        
        private System.TypeCode _dataTypeField;
        
        private Encoding _encodingField;
        
        private byte[] _valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Compression Compression {
            get {
                return _compressionField;
            }
            set {
                _compressionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.TypeCode DataType {
            get {
                return _dataTypeField;
            }
            set {
                _dataTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Encoding Encoding {
            get {
                return _encodingField;
            }
            set {
                _encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="base64Binary")]
        public byte[] Value {
            get {
                return _valueField;
            }
            set {
                _valueField = value;
            }
        }


        protected BinaryData() { }
        
        public BinaryData(System.Array array)
            : this() {
            Encoding = Encoding.Base64Binary;
            Compression = Compression.GZip;

            if (array != null) {
                var type = Type.GetTypeCode(array.GetType().GetElementType());
                DataType = type;

                if (type == TypeCode.DateTime) {
                    DateTime[] d = array as DateTime[];
                    int len = d.Length;
                    var lArray = new long[len];

                    if (len > 0) {
                        for (int i = 0; i < len; i++)
                            lArray[i] = d[i].ToBinary();
                    }

                    array = lArray;
                }

                if (array.Length > 0) {
                    int len = Buffer.ByteLength(array);
                    Value = new byte[len];
                    Buffer.BlockCopy(array, 0, _valueField, 0, len);

                    var compressedArray = PQCompression.Compress(_valueField, _compressionField);

                    if (compressedArray.Length < (int)(_valueField.Length * 0.95)) {
                        _valueField = compressedArray;
                    }
                    else {
                        _compressionField = Compression.None;
                    }
                }
            }
            else {
                Value = null;
                
            }
            
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public System.Array ToArray() {

            if (Encoding != Encoding.Base64Binary)
                throw new NotImplementedException("This Encoding type not implemented yet");
            if (_valueField == null)
                return null;

            var array = PQCompression.Decompress(_valueField, Compression, DataType);

            
            if (DataType == TypeCode.DateTime) {
                int len = array.Length;
                long[] bArray = array as long[];
                var dArray = new DateTime[len];

                for (int i = 0; i < len; i++)
                    dArray[i] = DateTime.FromBinary(bArray[i]);

                return dArray;
            }


            return array;
        }
    }
}
