using System;
using System.ComponentModel;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Substitutes TBase for TAbstract when the type is reflected or instantiated.
    /// The rest is left to the base class.
    /// </summary>
    public class AbstractControlDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
    {

        /// <summary>
        /// Wraps the provider currently registered for TAbstract, so every request not handled here
        /// goes to it.
        /// </summary>
        public AbstractControlDescriptionProvider()
: 
base(TypeDescriptor.GetProvider(typeof(TAbstract))) 
        {
        }

        /// <summary>
        /// Reports TBase in place of TAbstract, so the designer sees and creates a concrete type.
        /// </summary>
        public override Type GetReflectionType(Type objectType, object instance)
        {
            if (objectType == typeof(TAbstract))
                return typeof(TBase);
            return base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            if (objectType == typeof(TAbstract))//Create Instance of TBase instead TAbstract
                objectType = typeof(TBase);
            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }
}
