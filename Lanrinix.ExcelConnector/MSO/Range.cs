/*
 * Wraps a host range object and maps each IRange member to a late-bound DynamicLink get, set or
 * method call on Object, wrapping returned sub-objects such as columns, rows, font, borders or
 * comments in fresh wrappers. The indexers work differently: they ask the object held in workSheet
 * for a range, point this same instance's Object at the result and return this. Any earlier
 * reference to this instance therefore sees the new range. FormulaR1C1 retries with altered
 * separators when the host rejects a formula, and RoundValue writes its formula through that
 * setter.
 */
using System;
using Lanrinix.DynamicLinker;
using System.Reflection;
using Lanrinix.ExcelConnector.Interfaces;
using System.Globalization;

namespace Lanrinix.ExcelConnector.MSO
{
    internal class Range : AbstractObjectClass, IRange
    {
        /// <summary>
        /// Leaves workSheet and ws null, so WorkSheet returns null and the indexers have no object
        /// to look ranges up through; Application.Selection builds its ranges this way.
        /// </summary>
        public Range(object obj) : base(obj)
        { 
        }

        /// <summary>
        /// Object the indexers call Range on; set only by the two-argument constructor.
        /// </summary>
        object workSheet;
        /// <summary>
        /// Interface handed out unchanged by the WorkSheet property and passed on by Cells.
        /// </summary>
        IWorkSheet ws;
        /// <summary>
        /// Used by Cells, so ranges reached through Cells keep answering WorkSheet with the same
        /// ws.
        /// </summary>
        public Range(object obj, IWorkSheet workSheet) : base(obj)
        {
            this.workSheet = obj;
            ws = workSheet;
        }

        #region IRange Members

        public object Value
        {
            get
            {
                return DynamicLink.Invoke(Object, "Value", BindingFlags.GetProperty); 
            }
            set
            {
                DynamicLink.Invoke(Object, "Value", BindingFlags.SetProperty, value);
            }
        }

        public void Merge()
        {
            DynamicLink.Invoke(Object, "Merge", BindingFlags.InvokeMethod);
        }

        public IColumns Columns
        {
            get
            {
                // Each read builds a new wrapper around the host's Columns; the ColumnWidth getter
                // goes through it.
                return new Columns(DynamicLink.Invoke(this.Object, "Columns", 
                    BindingFlags.GetProperty));
            }
        }

        public IRows Rows
        {
            get
            {
                return new Rows(DynamicLink.Invoke(this.Object, "Rows",
                    BindingFlags.GetProperty));
            }
        }

        /// <summary>
        /// Returns the row number of the first cell of the range, which the host gives as a signed
        /// integer.
        /// </summary>
        public uint Top
        {
            // Convert.ToUInt32 accepts any convertible value, so a boxed int 5 gives 5u, but a
            // negative value throws OverflowException.
            get { return Convert.ToUInt32(DynamicLink.Invoke(this.Object, "Row", BindingFlags.GetProperty)); }
        }

        /// <summary>
        /// Returns the column number of the first cell; converted as Top.
        /// </summary>
        public uint Left
        {
            get { 
                return Convert.ToUInt32(DynamicLink.Invoke(this.Object,"Column",BindingFlags.GetProperty));
            }
        }

        public string NumberFormat
        {
            set
            {
                DynamicLink.Invoke(this.Object, "NumberFormat", BindingFlags.SetProperty, value);
            }
        }

        public Consts.VerticalAlignment VerticalAlignment
        {
            set
            {
                DynamicLink.Invoke(this.Object, "VerticalAlignment", BindingFlags.SetProperty, value);
            }
        }
        public Consts.HorizontalAlignment HorizontalAlignment
        {
            set
            {
                DynamicLink.Invoke(this.Object, "HorizontalAlignment", BindingFlags.SetProperty, value);
            }
        }

        public bool WrapText
        {
            get
            {
                // Convert.ToBoolean turns a null result into false; a value that cannot be
                // converted throws.
                return Convert.ToBoolean(DynamicLink.Invoke(Object, "WrapText", BindingFlags.GetProperty));
            }
            set
            {
                DynamicLink.Invoke(Object, "WrapText", BindingFlags.SetProperty, value);
            }
        }

        public IFont Font
        {
            get
            {
                return new Font( DynamicLink.Invoke(Object, "Font", BindingFlags.GetProperty));
            }
        }

        public IInterior Interior
        {
            get
            {
                return new Interior(DynamicLink.Invoke(Object, "Interior", BindingFlags.GetProperty));
            }
        }

        IRange this[int row, int col]
        {
            get
            {
                // Builds the address with Strings.MakeAddress and asks for it; on success Object
                // now refers to that range and this instance, not a new wrapper, is returned.
                try
                {
                    Object = DynamicLink.Invoke(workSheet, "Range",
                        BindingFlags.GetProperty, 
                        Strings.MakeAddress(row, col), System.Reflection.Missing.Value);
                    return this;
                }
                catch
                {
                    // If the first lookup throws, the same row is tried again with column 256, so
                    // a failing this[5, 300] becomes this[5, 256]; an exception here propagates.
                    Object = DynamicLink.Invoke(workSheet, "Range",
                     BindingFlags.GetProperty, 
                     Strings.MakeAddress(row, 256), System.Reflection.Missing.Value);
                    return this;
                }
            }
        }

        IRange this[string name]
        {
            get
            {
                try
                {
                    // The name goes to the host's Range as is, with Missing standing in for the
                    // optional second argument.
                    Object = DynamicLink.Invoke(workSheet, "Range", 
                        BindingFlags.GetProperty, name, System.Reflection.Missing.Value);
                    return this;
                }
                catch
                {
                    // Any failure gives null and leaves Object on the previous range, because the
                    // assignment never ran.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the width of the column.
        /// </summary>
        /// <value>The width of the column.</value>
        public double ColumnWidth
        {
            get
            {
                // Reads only index 1 of the Columns wrapper, while the setter writes ColumnWidth
                // on the whole range, so for a range of several columns the value read can differ
                // from the value written.
                return Columns[1].ColumnWidth;
            }
            set
            {
                DynamicLink.Invoke(Object, "ColumnWidth", BindingFlags.SetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the row.
        /// </summary>
        /// <value>The height of the row.</value>
        public double RowHeight
        {
            get
            {
                // Same split as ColumnWidth: Rows[1] goes through this file's Rows object indexer,
                // which asks the host for Rows with index 1.
                return Rows[1].RowHeight;
            }
            set
            {
                DynamicLink.Invoke(Object, "RowHeight", BindingFlags.SetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get
            {
                // Reads Value twice, so the host is called twice; ToString uses the current
                // culture, so a double 2.5 reads as "2,5" under a comma-decimal culture.
                return (Value!=null) ? Value.ToString() : null;
            }
            set
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="Lanrinix.ExcelConnector.Interfaces.IRange"/> with the specified cell1.
        /// </summary>
        /// <value></value>
        IRange this[AbstractObjectClass cell1, AbstractObjectClass cell2]
        {
            get {
                // Passes both wrapped objects to the host's Range to span them and repoints this
                // instance like the other indexers; a null cell1 or cell2 throws
                // NullReferenceException.
                Object = DynamicLink.Invoke(workSheet, "Range", BindingFlags.GetProperty, cell1.Object, cell2.Object);
                return this;
            }
        }
        public IBorders Borders
        {
            get
            {
                return new Borders(DynamicLink.Invoke(this.Object,
                    "Borders", BindingFlags.GetProperty));
            }
        }

        /// <summary>
        /// Sets the formula R1C1.
        /// </summary>
        /// <value>The formula R1C1.</value>
        public string FormulaR1C1
        {
            set
            {
                try
                {
                    // First attempt sends the formula unchanged, with en-US as the culture for the
                    // late-bound call.
                    DynamicLink.Invoke(Object, "FormulaR1C1", BindingFlags.SetProperty, new object[] { value }, new CultureInfo("en-US"));
                }
                catch
                {
                    try
                    {
                        // If rejected, retries with the value passed through Strings.Replace with
                        // ';' and ','.
                        DynamicLink.Invoke(Object, "FormulaR1C1", BindingFlags.SetProperty, new object[] { Strings.Replace(value, ';', ',') }, new CultureInfo("en-US"));
                    }
                    catch
                    {
                        // The third attempt starts again from the original value, not from the
                        // second attempt, using Strings.Replace with ',' and '.'; a failure here
                        // propagates to the caller.
                        DynamicLink.Invoke(Object, "FormulaR1C1", BindingFlags.SetProperty, new object[] { Strings.Replace(value, ',', '.') }, new CultureInfo("en-US"));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the specified range.
        /// </summary>
        /// <param name="range">The range.</param>
        public void Copy(IRange range)
        {
            // range must be this file's Range: for any other IRange the as-cast gives null and
            // reading Object throws NullReferenceException.
            DynamicLink.Invoke(Object, "Copy", BindingFlags.InvokeMethod, (range as Range).Object);
        }

        /// <summary>
        /// Gets the <see cref="Lanrinix.ExcelConnector.Interfaces.IRange"/> with the specified arg1.
        /// </summary>
        /// <value></value>
        public IRange this[object arg1, object arg2]
        {
            get
            {
                // Chooses an indexer by runtime type: a null arg2 with a string arg1 goes to the
                // name form, two ints go to the row and column form, and two AbstractObjectClass
                // values go to the pair form. Any other mix, such as an int with a long or a
                // string with a non-null arg2, gives null. For example, r["B2"] uses the name form
                // and r[2, 3] the numeric one.
                if (arg2 == null)
                {
                    if (arg1 is string) return this[arg1 as string];
                    else return null;
                }
                else
                    if (arg1 is int && arg2 is int) return this[(int)arg1, (int)arg2];
                    else if (arg1 is AbstractObjectClass
                        && arg2 is AbstractObjectClass) return this[(AbstractObjectClass)arg1, (AbstractObjectClass)arg2];
                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="Lanrinix.ExcelConnector.Interfaces.IRange"/> with the specified arg1.
        /// </summary>
        /// <value></value>
        public IRange this[object arg1]
        {
            get {
                // Only a string argument can succeed here; an int alone falls through to null.
                return this[arg1, null];
            }
        }

        public void Delete(Consts.DeleteShift deleteShift)
        {
            // The enum goes to the host's Delete as is; the overload below passes no argument at
            // all.
            DynamicLink.Invoke(this.Object, "Delete", BindingFlags.InvokeMethod, deleteShift);
        }
        public void Delete()
        {
            DynamicLink.Invoke(this.Object, "Delete", BindingFlags.InvokeMethod);
        }
        
        /// <summary>
        /// Borders around the ranges with specified linestyle.
        /// </summary>
        /// <param name="lineStyle">The line style.</param>
        public void BorderAround(Consts.LineStyle lineStyle)
        {
            DynamicLink.Invoke(Object, "BorderAround", BindingFlags.InvokeMethod, lineStyle);
        }

        /// <summary>
        /// Gets characters from text of the specified start.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public ICharacters Characters(int start, int length)
        {
            // start and length go to the host's Characters unchanged, as property arguments.
            return new Characters(DynamicLink.Invoke(Object, "Characters",
                BindingFlags.GetProperty, start, length));
        }

        /// <summary>
        /// Sorts the specified range.
        /// </summary>
        /// <param name="range">The range.</param>
        public void Sort(IRange range)
        {
            // Same cast rule as Copy; the key range's object goes first, and in the overload below
            // order follows it.
            DynamicLink.Invoke(Object, "Sort", BindingFlags.InvokeMethod, (range as Range).Object);
        } 

        /// <summary>
        /// Sorts the specified range.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="order">The order.</param>
        public void Sort(IRange range, Consts.SortOrder order)
        {
            DynamicLink.Invoke(Object, "Sort", BindingFlags.InvokeMethod, (range as Range).Object, order);
        }

        public bool Hidden
        {
            get
            {
                return Convert.ToBoolean(DynamicLink.Invoke(Object, "Hidden", BindingFlags.GetProperty));
            }
            set
            {
                DynamicLink.Invoke(Object, "Hidden", BindingFlags.SetProperty, value);
            }
        }

        public void AutoOutline()
        {
            DynamicLink.Invoke(Object, "AutoOutline", BindingFlags.InvokeMethod);
        }

        public void ClearOutline()
        {
            DynamicLink.Invoke(Object, "ClearOutline", BindingFlags.InvokeMethod);
        }

        public void ClearContents()
        {
            DynamicLink.Invoke(Object, "ClearContents", BindingFlags.InvokeMethod);
        }

        public void AddComment()
        {
            DynamicLink.Invoke(Object, "AddComment", BindingFlags.InvokeMethod);
        }

        public IComment Comment
        {
            // Wraps whatever the host returns and builds a new Comment on every read.
            get { return new Comment(DynamicLink.Invoke(Object, "Comment", BindingFlags.GetProperty)); }
        }

        public void Insert(Consts.InsertShift insertShift)
        {
            DynamicLink.Invoke(Object, "Insert", BindingFlags.InvokeMethod, insertShift);
        }

        public void Clear()
        {
            DynamicLink.Invoke(Object, "Clear", BindingFlags.InvokeMethod);
        }

        /// <summary>
        /// The host gives a signed constant or angle; its bits are kept, as in the enum's unchecked
        /// values, so -4128 reads as Horizontal.
        /// </summary>
        public Consts.TextOrientation Orientation
        {
            get
            {
                return (Consts.TextOrientation)unchecked((uint)
                    Convert.ToInt32(DynamicLink.Invoke(Object, "Orientation", BindingFlags.GetProperty)));
            }
            set { DynamicLink.Invoke(Object, "Orientation", BindingFlags.SetProperty, value); }
        }

        public void Select()
        {
            DynamicLink.Invoke(Object, "Select", BindingFlags.InvokeMethod);
        }

        public IWorkSheet WorkSheet
        {
            // The ws given to the two-argument constructor; null for ranges made with one
            // argument.
            get { return ws; }
        }

        public IRange Cells
        {
            // Passes ws on so the result still answers WorkSheet; the two-argument constructor
            // stores the Cells object itself in the new wrapper's workSheet field.
            get { return new Range(DynamicLink.Invoke(Object, "Cells",
                BindingFlags.GetProperty), ws); }
        }
        #endregion




        #region IRange Members


        public void RoundValue(object value, int digits)
        {
            // Builds the text through ToString and the FormulaR1C1 retries: value 3.14159 as a
            // double under a comma-decimal culture gives "3,14159", so the formula becomes
            // =ROUND(3.14159,2) for digits 2; a null value throws NullReferenceException.
            FormulaR1C1 = "=ROUND(" + value.ToString().Replace(',', '.') + "," + digits.ToString() + ")";
        }

        #endregion
        #region IRange Members

        public string Address
        {
            get
            {
                // A null result passes through the cast as null; any other non-string type throws
                // InvalidCastException.
                return (string)DynamicLink.InvokeGetProperty(Object, "Address");
            }
        }

        #endregion
    }
}
