/*
 * Maps font properties onto OpenOffice character properties read and set by name through
 * DynamicLink. Every mapped member first checks Object for null. A Font built over null, as
 * Characters and Row return, reports through Application.NotImplement and gives back a
 * placeholder: -1, false or an empty string. Superscript and Subscript report NotImplement in
 * every case.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Font : AbstractObjectClass, Interfaces.IFont
    {

        public Font(object obj) : base(obj) 
        {
        }

        public double Size
        {
            get {
                // charHeight is unboxed as float and widened to double; the setter passes the
                // double value unchanged.
                if (Object != null) return (float)DynamicLink.Invoke(Object, "charHeight", BindingFlags.GetProperty, null);
                else { Application.NotImplement("Size"); return -1; }
            }
            set {
                if (Object != null) DynamicLink.Invoke(Object, "charHeight", BindingFlags.SetProperty, value);
                else { Application.NotImplement("Size"); }
            }
        }

        public bool Bold
        {
            get {
                if (Object != null)
                {
                    float weight = (float)DynamicLink.Invoke(Object, "charWeight", BindingFlags.GetProperty, null);
                    // Only a weight of exactly 150 counts as bold, so a weight such as 110 reads
                    // as false.
                    if (weight == 150) return true; else return false;
                }
                else
                {
                    Application.NotImplement("Bold");
                    return false;
                }
            }
            set {
                if (Object != null)
                {
                    float weight;
                    // true writes 150 and false writes 100, the same values the getter compares
                    // against.
                    if (value) weight = 150f; else weight = 100f;
                    DynamicLink.Invoke(Object, "charWeight", BindingFlags.SetProperty, weight);
                }
                else
                {
                    Application.NotImplement("Bold");
                }
            }
        }

        public bool Italic
        {
            get {
                if (Object != null)
                {
                    int style = (int)DynamicLink.Invoke(Object, "charPosture", BindingFlags.GetProperty, null);
                    // The posture is unboxed as int and compared with the int of the FontSlant
                    // ITALIC value, so any other slant reads as false.
                    if (style == (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC")) return true; else return false;
                }
                else
                {
                    Application.NotImplement("Italic");
                    return false;
                }
            }
            set {
                if (Object != null)
                {
                    int style;
                    // false writes the FontSlant NONE value, so any other slant set earlier is
                    // lost.
                    if (value) style = (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "ITALIC"); else style = (int)DynamicLink.GetEnumValue("com.sun.star.awt.FontSlant", "NONE");
                    DynamicLink.Invoke(Object, "charPosture", BindingFlags.SetProperty, style);
                }
                else
                {
                    Application.NotImplement("Italic");
                }
            }
        }

        public bool Underline
        {
            get {
                if (Object != null)
                {
                    Int16 underline = (Int16)DynamicLink.Invoke(Object, "charUnderline", BindingFlags.GetProperty, null);
                    // Only the value 1 reads as underlined; any other value reads as false.
                    if (underline == 1) return true; else return false;
                }
                else
                {
                    Application.NotImplement("Underline");
                    return false;
                }
            }
            set {
                if (Object != null)
                {
                    Int16 underline;
                    // Written as Int16 to match the type the getter unboxes.
                    if (value) underline = 1; else underline = 0;
                    DynamicLink.Invoke(Object, "charUnderline", BindingFlags.SetProperty, underline);
                }
                else
                {
                    Application.NotImplement("Underline");
                }
            }
        }

        public string Name
        {
            get {
                // An empty string is the placeholder returned when there is no underlying object.
                if (Object != null) return (string)DynamicLink.Invoke(Object, "charFontName", BindingFlags.GetProperty, null);
                else { Application.NotImplement("Name"); return ""; }
            }
            set {
                if (Object != null) DynamicLink.Invoke(Object, "charFontName", BindingFlags.SetProperty, value);
                else { Application.NotImplement("Name"); }
            }
        }

        public bool Superscript
        {
            get
            {
                // Not mapped even when Object is set; the getter returns false and the setter
                // drops the value.
                Application.NotImplement("Superscript");
                return false;
            }
            set
            {
                Application.NotImplement("Superscript");
            }
        }

        public bool Subscript
        {
            get
            {
                Application.NotImplement("Subscript");
                return false;
            }
            set
            {
                Application.NotImplement("Subscript");
            }
        }
    }
}
