/*
 * Wraps the annotation of a Range in the OpenOffice backend. The constructor fetches the
 * annotation at once with getAnnotation on the range's object. Visible and Text then write its
 * IsVisible and String properties.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;

namespace Lanrinix.ExcelConnector.OO
{
    class Comment : Interfaces.IComment
    {
        object comment;
        Range parent;

        public Comment(Range parent)
        {
            this.parent = parent;
            comment = DynamicLink.Invoke(this.parent.Object, "getAnnotation", BindingFlags.InvokeMethod, null);
        }

        public object Object
        {
            get { return comment; }
            // Replacing the object changes what later calls to Visible and Text act on.
            set { comment = value; }
        }

        public bool Visible
        {
            set
            {
                DynamicLink.Invoke(comment, "IsVisible", BindingFlags.SetProperty, value);
            }
        }

        public void Text(string text)
        {
            DynamicLink.Invoke(comment, "String", BindingFlags.SetProperty, text);
        }

        public Interfaces.IShape Shape
        {
            get
            {
                // Shape is not supported here; it reports the call and returns a Shape built over
                // null.
                Application.NotImplement("Shape");
                return new Shape(null);
            }
        }


    }
}
