/*
 * Abstract base for undoable commands that add a data set and a control block to a logical device.
 * Subclasses implement Initialize to record the LN0 of the target device. They then use
 * GetLn0InLDevice to reach that LN0 and CreateUniqueDataSetName to give the new data set a name
 * that does not clash within the IED.
 */
using System;
using System.Collections.Specialized;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

using Siemens.Garlalin.SclNET;


namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    // Enthält Initialize zum Erzeugen des Controlblocks.
    [Serializable]
    public abstract class CreateDataSetControlBlock : CompositeCommand
    {
        #region ControlBlockNamePrefix

        /// <summary>
        /// Prefix for a control block's name, put in front of its data set's name; for a data set
        /// named DS3 the GSE control block becomes Control_DS3.
        /// </summary>
        public const string ControlBlockNamePrefix = "Control_";
        #endregion

        #region Methods

        #region public abstract bool Initialize(ApplicationBase application, SclLNBase lnBase)
        /// <summary>
        /// Returns false when the arguments are missing or no LN0 can be found, so the command must
        /// not be executed.
        /// </summary>
        public abstract bool Initialize(ApplicationBase application, SclLNBase lnBase);
        #endregion

        #endregion
        protected CreateDataSetControlBlock()
        {
        }

        #region public string CreateUniqueDataSetName(SclLNBase lnBase)
        /// <summary>
        /// Returns the prefix text plus the smallest number from 1 up that is not already the
        /// suffix of a data set in the same IED. With prefix DS and data sets DS1, ds2 and DS01,
        /// the suffixes are 1, 2 and 01, so DS3 is returned. Gives an empty string when lnBase is
        /// null or has no IED parent.
        /// </summary>
        public string CreateUniqueDataSetName(SclLNBase lnBase)
        {
            if (lnBase == null)
            {
                return string.Empty;
            }

            SclIED ied = lnBase.get_Parent(SclClassIdNet.IED) as SclIED;
            if (ied == null)
            {
                return string.Empty;
            }

            string prefix = MessageTable.GetText("DefaultNameBase.DataSet");
            string prefixUpper = prefix.ToUpper();

            StringCollection existingNamesNumbers = new StringCollection();

            foreach (SclAccessPoint accessPoint in ied.AccessPoints)
            {
                foreach (SclLNBase curLnBase in SclObjectFinder.GetAllLNs(accessPoint))
                {
                    foreach (SclDataSet curDataSet in curLnBase.DataSets)
                    {
                        if (curDataSet.name != null
                            && curDataSet.name.ToUpper().StartsWith(prefixUpper))
                        {
                            existingNamesNumbers.Add(curDataSet.name.Substring(prefix.Length));
                        }
                    }
                }
            }

            int nr = 1;
            while (existingNamesNumbers.Contains(nr.ToString()))
            {
                ++nr;
            }

            return prefix + nr.ToString();
        }
        #endregion

        #region protected SclLNBase GetLn0InLDevice(SclLNBase lnBase)
        /// <summary>
        /// lnBase must not be null. A node that is not an LN0 is taken to sit directly under an
        /// LDevice, and the cast throws otherwise.
        /// </summary>
        protected SclLNBase GetLn0InLDevice(SclLNBase lnBase)
        {
            if (lnBase.ClassId == SclClassIdNet.LN0)
            {
                return lnBase;
            }

            // lnBase.ClassId == SclClassIdNet.LN
            return ((SclLDevice)lnBase.Parent).LN0;
        }
        #endregion
    }
}
