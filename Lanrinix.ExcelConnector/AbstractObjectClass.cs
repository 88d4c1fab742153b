using System;
using System.Runtime.InteropServices;

namespace Lanrinix.ExcelConnector
{
    /// <summary>
    /// Represents an abstract  excel object class.
    /// </summary>
    [ComVisible(false)]
    public abstract class AbstractObjectClass
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractObjectClass"/> class.
        /// </summary>
        /// <param name="obj">The OBJ.</param>
        public AbstractObjectClass(object obj)
        {
            // The wrapped value is a late-bound automation object; every member in derived
            // wrappers calls through it by name, so it must not be null before use.
            this.innerObject = obj;
        }


        /// <summary>
        /// Derived wrappers may swap this in place, so one wrapper instance can come to point at a
        /// different object over time.
        /// </summary>
        protected System.Object innerObject;
        /// <summary>
        /// Gets or sets the object.
        /// </summary>
        /// <value>The object.</value>
        public System.Object Object
        {
            get { return this.innerObject; }
            set { this.innerObject = value; }
        }
    }
}
