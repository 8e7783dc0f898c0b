namespace DravoTec.WinForms.Internal
{
	using System;
	using System.Reflection;

	/// <summary>
	/// Serialization
	/// </summary>
    public class CreateSerializedObjectEventArgs : EventArgs
    {
        private Type _type;
        private Assembly _mainAssembly;
        private object _o;

        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        /// <param name="type">Object type</param>
        /// <param name="mainAssembly">Main load assembly</param>
		public CreateSerializedObjectEventArgs(Type type, Assembly mainAssembly)
        {
            _type = type;
            _mainAssembly = mainAssembly;
        }

        /// <summary>
        /// Returns the type.
        /// </summary>
        public Type Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Returns the assembly.
        /// </summary>
        public Assembly MainAssembly
        {
            get
            {
                return _mainAssembly;
            }
        }

        /// <summary>
        /// Sets/gets the serialized instance.
        /// </summary>
        public object Object
        {
            get
            {
                return _o;
            }

            set
            {
                _o = value;
            }
        }
    }  
}
