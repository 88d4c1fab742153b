/*
 * Implements IFont over a font object of the spreadsheet application, reached by late binding.
 * Each property reads or writes the application property of the same name through
 * DynamicLink.Invoke with GetProperty or SetProperty, acting on Object from the
 * AbstractObjectClass base. Nothing is cached, so every access makes one call. Most getters unbox
 * the result with a direct cast, which throws InvalidCastException unless the returned value is
 * exactly that type; Underline converts its value to int instead.
 */
using System;
using System.Reflection;
using Lanrinix.DynamicLinker;
using Lanrinix.ExcelConnector.Interfaces;

namespace Lanrinix.ExcelConnector.MSO
{
    class Font : AbstractObjectClass, IFont
    {
        /// <summary>
        /// The wrapped object goes to the base class, which exposes it as Object to the members
        /// below.
        /// </summary>
        public Font(object obj)
            : base(obj)
        {
        }

        #region IFont Members

        public double Size
        {
            get
            {
                // A null argument list reads the property with no parameters.
                return (double)DynamicLink.Invoke(Object, "Size", BindingFlags.GetProperty, null);
            }
            set
            {
                // The new value is the sole element of the argument array for the property set.
                DynamicLink.Invoke(Object, "Size", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool Bold
        {
            get
            {
                return (bool)DynamicLink.Invoke(Object, "Bold", BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Bold", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool Italic
        {
            get
            {
                return (bool)DynamicLink.Invoke(Object, "Italic", BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Italic", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool Underline
        {
            get
            {
                // The application answers with an underline style; xlUnderlineStyleNone (-4142)
                // means no underline.
                return Convert.ToInt32(DynamicLink.Invoke(Object, "Underline", BindingFlags.GetProperty, null)) != -4142;
            }
            set
            {
                // The bool is sent as given, while the getter returns true for any style other
                // than -4142.
                DynamicLink.Invoke(Object, "Underline", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public string Name
        {
            get
            {
                return (string)DynamicLink.Invoke(Object, "Name", BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Name", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool Superscript
        {
            get
            {
                return (bool)DynamicLink.Invoke(Object, "Superscript", BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Superscript", BindingFlags.SetProperty, new object[] { value });
            }
        }

        public bool Subscript
        {
            get
            {
                return (bool)DynamicLink.Invoke(Object, "Subscript", BindingFlags.GetProperty, null);
            }
            set
            {
                DynamicLink.Invoke(Object, "Subscript", BindingFlags.SetProperty, new object[] { value });
            }
        }

        #endregion
    }
}
