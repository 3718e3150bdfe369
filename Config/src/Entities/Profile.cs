using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using Common;

namespace Config.Entities
{
    /// <summary>
    /// Profile ... Profile...
    /// </summary>
    public class Profile : IHasName, IHasItemNr
    {
        #region Virtual Properties
        /// <summary>
        /// Id is a primary key to table entity in database
        /// </summary>
        public virtual int Id { get; protected set; }

        /// <summary>
        /// ItemNr - we talk with AutomatSC via the sequence number Id !
        /// </summary>
        public virtual int ItemNr { get; set; }

        /// <summary>
        /// Name of profile
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// procedure description (one line)
        /// </summary>
        public virtual string Description { get; set; }


        /// <summary>
        /// user name in the form surname_firstname
        /// </summary>
        public virtual string CreationUser { get; set; }

        /// <summary>
        /// creation date and time 
        /// </summary>
        public virtual DateTime CreationTime { get; set; }

        /// <summary>
        /// user name in the form surname_firstname
        /// </summary>
        public virtual string LastChgUser { get; set; }

        /// <summary>
        /// last modification date and time 
        /// </summary>
        public virtual DateTime LastChgTime { get; set; }


        /// <summary>
        /// kind of profile
        /// </summary>
        public virtual ProfileType ProfileType { get; set; }

        /// <summary>
        /// error limit after finish the profile
        /// </summary>
        public virtual ErrorLimitType ErrorLimitType { get; set; }

        /// <summary>
        /// Created empty by the default constructor, so Clone and Export can iterate it on a new
        /// profile.
        /// </summary>
        public virtual IList<PTest> Tests { get; set; }


        #endregion
        #region Constructors

        /// <summary>
        /// default constructor is necessary for OR persistence;
        /// </summary>
        public Profile()
        {
            // Tests starts empty rather than null; the creation stamp is the current user and
            // time, which Import and Clone overwrite.
            Tests = new List<PTest>();
            CreationUser = Users.CurrentUser.UserName();
            CreationTime = DateTime.Now;
            LastChgUser = CreationUser;
            LastChgTime = CreationTime;
            Description = String.Empty;
        }


        /// <summary>
        /// constructor filling the public attributes
        /// </summary>
        /// <param name="name">built-in constant</param>
        /// <param name="itemNr">constant assigned to any profile</param>
        public Profile(string name, int itemNr)
            : this()
        {
            // Only name and order are set here; the other fields keep the defaults from the
            // default constructor.
            Name = name;
            ItemNr = itemNr;
        }

        #endregion

        #region Complex operations

        /// <summary>
        /// creates a new entity of the same content
        /// like clone or xerox
        /// </summary>
        /// <returns>copy of actual entity with protected attributes cloned too</returns>
        public virtual Profile Clone()
        {
            // Unlike Procedure.Clone, no link to the source Id is kept; the copy is a new unsaved
            // profile.
            Profile p = new Profile();
            p.ItemNr = ItemNr;
            p.Name = Name;
            p.Description = Description;
            p.CreationUser = CreationUser;
            p.CreationTime = CreationTime;
            p.LastChgUser = LastChgUser;
            p.LastChgTime = LastChgTime;

            p.ProfileType = ProfileType;
            p.ErrorLimitType = ErrorLimitType;

            foreach (PTest t in Tests)
            {
                // Each test is cloned rather than shared, so editing the copy's tests leaves the
                // source unchanged.
                p.Tests.Add(t.Clone());
            }
            return p;
        }


        /// <summary>
        /// dump file in the plain text format (for data exchange between sites)  -  inverse operation to Import
        /// </summary>
        /// <param name="output">output stream</param>
        public virtual void Export(StreamWriter output)
        {
            // The line order must match Import and Compare line for line.
            output.WriteLine(ItemNr.ToString(CultureInfo.InvariantCulture));
            output.WriteLine(Name);
            output.WriteLine(Description);
            output.WriteLine(CreationUser);
            output.WriteLine(CreationTime.ToString(CultureInfo.InvariantCulture));
            output.WriteLine(LastChgUser);
            output.WriteLine(LastChgTime.ToString(CultureInfo.InvariantCulture));
            // The enums are written as their sbyte numbers, not their names, so renumbering the
            // enum changes what older files mean.
            output.WriteLine(((sbyte)ProfileType).ToString());
            output.WriteLine(((sbyte)ErrorLimitType).ToString());
            foreach (PTest tst in Tests)
            {
                tst.Export(output);
            }
            // The blank line ends the test list; PTest.Import returning null on it stops the
            // import loop.
            output.WriteLine();
            // Closes the writer, and with it the underlying stream.
            output.Close();
        }


        /// <summary>
        /// loads the saved profile from its text parent form created by Export function
        /// </summary>
        /// <param name="input">text file with profile to load</param>
        /// <returns>profile loaded from the given text file</returns>
        public static Profile Import(StreamReader input)
        {
            Profile p = new Profile();
            // A malformed or missing line throws in one of these Parse calls.
            p.ItemNr = int.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            p.Name = input.ReadLine();
            p.Description = input.ReadLine();
            p.CreationUser = input.ReadLine();
            p.CreationTime = DateTime.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            p.LastChgUser = input.ReadLine();
            p.LastChgTime = DateTime.Parse(input.ReadLine(), CultureInfo.InvariantCulture);
            // The number is cast without a range check, so a value that is not defined in the enum
            // is kept as it is.
            p.ProfileType = (ProfileType)sbyte.Parse(input.ReadLine());
            p.ErrorLimitType = (ErrorLimitType)sbyte.Parse(input.ReadLine());

            // Reads tests until the blank separator line.
            while (true)
            {
                PTest pt = PTest.Import(input, p);
                if (pt == null) { break; }
                p.Tests.Add(pt);
            }
            return p;
        }


        /// <summary>
        /// compares the text file <code>inp</code> with the current procedure 
        /// </summary>
        /// <param name="inp">input file</param>
        public virtual string Compare(StreamReader inp)
        {
            StringBuilder comparison = new StringBuilder();
            // The first line, the item number, is read and discarded.
            string line = inp.ReadLine();
            // The item number is not compared.
            line = inp.ReadLine();      // C group       is filtered away
            if (line != this.Name)
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Name", this.Name, line);
            }
            line = inp.ReadLine();
            if (line != this.Description)
            {
                comparison.AppendFormat("{0} = {1}\r\n (in the file {2})\r\n", "Description", this.Description, line);
            }
            // The creation and change lines are read and skipped; the type fields and the tests
            // are not compared, so the result covers only Name and Description.
            line = inp.ReadLine();
            line = inp.ReadLine();  // value filtered away
            line = inp.ReadLine();
            line = inp.ReadLine();  // value filtered away


            // An empty string means Name and Description both match the file.
            return comparison.ToString();
        }
        #endregion

        public override string ToString()
        {
            // Only the name; unlike Procedure, no revision is shown.
            return String.Format("{0}", Name);
        }
    }

}
