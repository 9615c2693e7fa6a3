using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;

namespace GarneVo.Utils
{
    public class ComponentResourceManager : System.ComponentModel.ComponentResourceManager
    {
        private CultureInfo cultureInfo;

        #region Constructors
        //***************************************************************
        //Constructors
        //***************************************************************
        ///<overload>
        ///Constructs a new ResourceManager to look up resource 
        ///for the specified type.
        ///</overload>
        public ComponentResourceManager(Type form) : base(form)
        {
            cultureInfo = RegisterUtils.GetCulture();
        }
        #endregion

        #region Class Methods
        //***************************************************************
        //Class Methods
        //***************************************************************
        /// <summary>
        /// Applies the value of a resource to a component property. 
        /// </summary>
        ///<overload>
        ///Applies the value of a resource to a component property. 
        /// </overload>
        /// <param name="value">The property value to set.</param>
        /// <param name="objectname">The name of the resource to apply.</param>
        public void ApplyResources(object value, object objectname)
        {
            base.ApplyResources(value, objectname.ToString(), cultureInfo);
        }
        #endregion
    }
}
