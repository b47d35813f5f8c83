/*
 * Keeps a list of copy sets together with main-window, grid, copying-window, buffer-size and
 * selection settings, and moves all of it to and from an INI file through one shared INIFile
 * instance. Each copy set holds source and destination folders, a keyword, a trash-box mode,
 * per-set flags, wildcards and exclusion entries. Add, RemoveAt, Remove, Replace and Exchange
 * change the list and then rebuild the array exposed by CopySet. The selection is a separate list
 * of integers that is re-sorted after each change. ReadCopySetFile loads a file into this state,
 * WriteCopySetFile writes the whole state back, and WriteCopySetFileWindowState writes only the
 * window and grid keys. The editing, selection and file methods catch their own exceptions, record
 * the message in ErrorMessage and report failure through their return value instead of throwing.
 */
using nsSDJINIFile;
using nsSELTALIAMath;
using System;
using System.Collections.Generic;

namespace nsCCopySet
{
    public class CCopySetFile
    {
        /// <summary>
        /// Number of grid columns whose widths are kept; it sizes m_iGridColWidth, so GridColWidth0
        /// to GridColWidth4 are the width keys read from the file.
        /// </summary>
        public const int MAX_GRIDCOLUMN = 5;

        /// <summary>
        /// Default copy buffer size, 32 * 1024 = 32768. It is used when CopyBufferSize is set to
        /// zero or less, and when LIBMath.CheckNumber rejects the Option value in the file.
        /// </summary>
        public const int MAX_COPYBUFFERSIZE = (32 * 1024);
        /// <summary>
        /// Working list of copy sets that every edit changes first; list positions are the numeric
        /// key names used in the per-set sections of the INI file.
        /// </summary>
        private List<CCopySet> m_CopySet;
        /// <summary>
        /// Array copy of m_CopySet that CopySet hands out. It is rebuilt after each change and
        /// stays null until an editing method or ReadCopySetFile first builds it.
        /// </summary>
        private CCopySet[] m_aCopySet;
        /// <summary>
        /// One INIFile shared by ReadCopySetFile, WriteCopySetFile and WriteCopySetFileWindowState;
        /// each of them points it at the given file name before use.
        /// </summary>
        private INIFile m_iniFile;

        /// <summary>
        /// Returns the stored array itself, so callers see the result of the last rebuild; later
        /// edits replace the array rather than update the one already handed out.
        /// </summary>
        public CCopySet[] CopySet
        {
            get { return m_aCopySet; }
        }

        /// <summary>
        /// Counts the working list directly. m_iCopySetCount mirrors it after each add, removal and
        /// read, and it is that mirror that WriteCopySetFile writes and loops over.
        /// </summary>
        public int Count
        {
            get { return m_CopySet.Count; }
        }

        /*
         * main window pos
         */
        private int m_iWidth;
        private int m_iHeight;
        private int m_iTop;
        private int m_iLeft;
        /// <summary>
        /// Set count written as CopySet/Count and used as the loop bound when reading and writing
        /// the per-set sections; on read it also bounds which selection numbers are accepted.
        /// </summary>
        private int m_iCopySetCount;

        /// <summary>
        /// The main-window geometry is loaded from the CopySet section, with defaults 0, 0, 734 and
        /// 710 for Top, Left, Width and Height, and both write methods store it back as is.
        /// </summary>
        public int Width
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }
        public int Height
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }

        public int Top
        {
            get { return m_iTop; }
            set { m_iTop = value; }
        }
        public int Left
        {
            get { return m_iLeft; }
            set { m_iLeft = value; }
        }

        /*
         * grid Info
         */
        private int m_iGridColCount = MAX_GRIDCOLUMN;
        private int[] m_iGridColWidth = new int[MAX_GRIDCOLUMN];
        /// <summary>
        /// The setter does not bound the value. ReadCopySetFile resets it to MAX_GRIDCOLUMN, while
        /// WriteCopySetFile indexes the five-element width array up to it, so a count above 5 makes
        /// that write throw and return false.
        /// </summary>
        public int GridColCount
        {
            get { return m_iGridColCount; }
            set { m_iGridColCount = value; }
        }
        /// <summary>
        /// Returns the array itself, so callers set column widths by writing into its elements; it
        /// has MAX_GRIDCOLUMN entries.
        /// </summary>
        public int[] GridColWidth
        {
            get { return m_iGridColWidth; }
        }

        /*
         * copying window info
         */
        private bool m_blCloseCopyingWindow;
        private int m_iCopyingWindowWidth;
        private int m_iCopyingWindowHeight;
        /// <summary>
        /// Stored as "1" or "0" under CopySet/CloseCopyingWindow; on read any text other than "0"
        /// counts as true, and a missing key means false.
        /// </summary>
        public bool CloseCopyingWindow
        {
            get { return m_blCloseCopyingWindow; }
            set { m_blCloseCopyingWindow = value; }
        }
        /// <summary>
        /// A missing key reads as 641 for the width and 477 for CopyingWindowHeight.
        /// </summary>
        public int CopyingWindowWidth
        {
            get { return m_iCopyingWindowWidth; }
            set { m_iCopyingWindowWidth = value; }
        }
        public int CopyingWindowHeight
        {
            get { return m_iCopyingWindowHeight; }
            set { m_iCopyingWindowHeight = value; }
        }



        /*
         * Option Information
         */
        private int m_iCopyBufferSize = MAX_COPYBUFFERSIZE;
        /// <summary>
        /// Written as Option/MakeDirectoryYes; ReadCopySetFile does not read that key and sets the
        /// flag to true on every load.
        /// </summary>
        private bool m_blMakeDirectoryYes = true;
        /// <summary>
        /// The setter replaces any value of zero or less with MAX_COPYBUFFERSIZE, so 0 gives 32768.
        /// ReadCopySetFile instead raises a number below 1 from the file to 1.
        /// </summary>
        public int CopyBufferSize
        {
            get { return m_iCopyBufferSize; }
            set
            {
                if (value > 0)
                {
                    m_iCopyBufferSize = value;
                }
                else
                {
                    m_iCopyBufferSize = MAX_COPYBUFFERSIZE;
                }
            }
        }

        /*
         *  select data
         */
        private List<int> m_aiSelected;
        /// <summary>
        /// The selection holds copy-set numbers kept in ascending order by re-sorting after every
        /// change; AddSelected does not reject duplicates.
        /// </summary>
        public int SelectCount
        {
            get { return m_aiSelected.Count; }
        }
        /// <summary>
        /// Exposes the live list, so callers that add to it directly bypass the re-sorting done by
        /// the selection methods.
        /// </summary>
        public List<int> Selected
        {
            get { return m_aiSelected; }
        }

        /// <summary>
        /// Message of the most recently caught exception; successful calls do not clear it, so it
        /// can describe an earlier failure.
        /// </summary>
        private string m_szErrorMessage = "";
        public string ErrorMessage
        {
            get { return m_szErrorMessage; }
        }

        /// <summary>
        /// Creates the empty lists and the INIFile, so every method can run before a file is read.
        /// </summary>
        public CCopySetFile()
        {
            InitCopySetFile();
        }

        /// <summary>
        /// It can be called again later. It replaces the copy-set list, the INI reader and the
        /// selection with new empty ones, but leaves m_aCopySet, m_iCopySetCount and the window,
        /// grid and option fields as they were.
        /// </summary>
        public void InitCopySetFile()
        {
            m_CopySet = new List<CCopySet>();
            m_iniFile = new INIFile();
            m_aiSelected = new List<int>();
        }

        /// <summary>
        /// Appends the set, rebuilds the array and returns the new element's index, for example 2
        /// when two sets were already present. It returns -1 if an exception was caught.
        /// </summary>
        public int Add(CCopySet CopySet)
        {
            int iResult = 0;
            try
            {
                m_CopySet.Add(CopySet);
                iResult = m_CopySet.Count - 1;
                m_aCopySet = m_CopySet.ToArray();
                m_iCopySetCount = m_aCopySet.Length;
            }
            catch (Exception e)
            {
                iResult = -1;
                m_szErrorMessage = e.Message;
            }
            return iResult;
        }

        /// <summary>
        /// An index outside the list makes List.RemoveAt throw. The exception is caught, so the
        /// method returns false, sets ErrorMessage and leaves the list and array unchanged.
        /// </summary>
        public bool RemoveAt(int iIndex)
        {
            bool blResult = false;
            try
            {
                m_CopySet.RemoveAt(iIndex);
                m_aCopySet = m_CopySet.ToArray();
                m_iCopySetCount = m_aCopySet.Length;
                blResult = true;
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
                blResult = false;
            }
            return blResult;

        }

        /// <summary>
        /// Copies the given set's fields into the existing element with CopyFrom instead of putting
        /// the argument into the list. m_iCopySetCount is left alone because the number of sets
        /// does not change, and an invalid index throws inside the try and returns false.
        /// </summary>
        public bool Replace(int iIndex, CCopySet CopySet)
        {
            bool blResult = false;
            try
            {
                m_CopySet[iIndex].CopyFrom(CopySet);
                m_aCopySet = m_CopySet.ToArray();
                blResult = true;
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
                blResult = false;
            }
            return blResult;
        }

        /// <summary>
        /// Removes only the first element whose Equals matches the argument and then stops; nothing
        /// changes when none matches. The break also keeps the loop, which is bounded by the
        /// starting count, from reading past the shortened list.
        /// </summary>
        public void Remove(CCopySet CopySet)
        {
            try
            {
                int iLoop;
                int iTotal = m_CopySet.Count;
                for (iLoop = 0; iLoop < iTotal; iLoop++)
                {
                    if (m_CopySet[iLoop].Equals(CopySet))
                    {
                        m_CopySet.RemoveAt(iLoop);
                        m_aCopySet = m_CopySet.ToArray();
                        m_iCopySetCount = m_aCopySet.Length;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Unlike RemoveAt, this checks the index first: an out-of-range index is ignored without
        /// an exception and without touching ErrorMessage.
        /// </summary>
        public void Remove(int iIndex)
        {
            try
            {
                if ((iIndex >= 0) && (m_CopySet.Count > iIndex))
                {
                    m_CopySet.RemoveAt(iIndex);
                    m_aCopySet = m_CopySet.ToArray();
                    m_iCopySetCount = m_aCopySet.Length;
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Swaps the contents of two elements through a temporary copy rather than swapping list
        /// entries. The first element is copied into the temporary, the second into the first, and
        /// then the temporary into the second. If either index is out of range, nothing happens.
        /// </summary>
        public void Exchange(int iIndex1, int iIndex2)
        {
            try
            {
                if (
                    ((iIndex1 >= 0) && (m_CopySet.Count > iIndex1)) &&
                    ((iIndex2 >= 0) && (m_CopySet.Count > iIndex2))
                    ) {
                    CCopySet cTempCCopySet = new CCopySet();
                    cTempCCopySet.CopyFrom(m_CopySet[iIndex1]);
                    m_CopySet[iIndex1].CopyFrom(m_CopySet[iIndex2]);
                    m_CopySet[iIndex2].CopyFrom(cTempCCopySet);
                    m_aCopySet = m_CopySet.ToArray();
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
        }


        /// <summary>
        /// Returns the index of the first set whose Keyword is exactly equal to szKeyword (ordinal,
        /// case-sensitive string equality), or -1 when none matches or the search throws.
        /// </summary>
        public int SearchKeyword(string szKeyword)
        {
            int iResult = -1;
            int iLoop = 0;

            try
            {
                int iTotal = m_CopySet.Count;
                for (iLoop = 0; iLoop < iTotal; iLoop++)
                {
                    if (m_CopySet[iLoop].Keyword == szKeyword)
                    {
                        iResult = iLoop;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }

            return iResult;
        }


        /// <summary>
        /// Adds the number and re-sorts. The returned value is the position before sorting (Count -
        /// 1), which need not be where the number ends up: adding 3 to [1, 5] returns 2, while 3
        /// sits at index 1. It returns -1 only when an exception is caught.
        /// </summary>
        public int AddSelected(int iSelectNumber)
        {
            int iResult = -1;
            try
            {
                m_aiSelected.Add(iSelectNumber);
                iResult = m_aiSelected.Count - 1;
                m_aiSelected.Sort();
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
            return iResult;
        }

        /// <summary>
        /// iIndex is a position in the sorted selection list, not a copy-set number; an invalid
        /// position is caught and returns false.
        /// </summary>
        public bool RemoveAtSelected(int iIndex)
        {
            bool blResult = false;
            try
            {
                m_aiSelected.RemoveAt(iIndex);
                m_aiSelected.Sort();
                blResult = true;
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
                blResult = false;
            }
            return blResult;

        }

        /// <summary>
        /// Removes only the first occurrence, so one of two duplicates remains. It returns true
        /// even when the number was not in the list.
        /// </summary>
        public bool RemoveSelected(int iSelectNumber)
        {
            bool blResult = false;
            try
            {
                int iLoop;
                int iTotal;
                int iTempIndex = -1;

                iTotal = m_aiSelected.Count;
                for (iLoop = 0; iLoop < iTotal; iLoop++)
                {
                    if (m_aiSelected[iLoop] == iSelectNumber)
                    {
                        iTempIndex = iLoop;
                        break;
                    }

                }
                if (iTempIndex >= 0)
                {
                    m_aiSelected.RemoveAt(iTempIndex);
                }
                m_aiSelected.TrimExcess();
                m_aiSelected.Sort();
                blResult = true;
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                blResult = false;
            }
            return blResult;

        }

        /// <summary>
        /// Empties the selection and releases its spare capacity.
        /// </summary>
        public void ClearSelected()
        {
            try
            {
                m_aiSelected.Clear();
                m_aiSelected.TrimExcess();
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Replaces one selected number with the other. If only iSelectNumber1 is selected it
        /// becomes iSelectNumber2, and the other way round: [0, 2] with (2, 3) becomes [0, 3]. If
        /// both or neither are selected, the numbers stay as they are. It returns true unless an
        /// exception is caught.
        /// </summary>
        public bool ExchangeSelected(int iSelectNumber1, int iSelectNumber2)
        {
            bool blResult = false;
            int iLoop = 0;
            int iTotal;
            int iTempIndex1 = -1;
            int iTempIndex2 = -1;

            try
            {
                iTempIndex1 = -1;
                iTempIndex2 = -1;
                iTotal = m_aiSelected.Count;
                // Both checks run on every element and keep the last match, so with duplicates the
                // later position is the one that gets removed.
                for (iLoop = 0; iLoop < iTotal; iLoop++)
                {
                    if (m_aiSelected[iLoop] == iSelectNumber1)
                    {
                        iTempIndex1 = iLoop;
                    }
                    if (m_aiSelected[iLoop] == iSelectNumber2)
                    {
                        iTempIndex2 = iLoop;
                    }
                }

                // When both numbers are selected, an exchange would leave the same set of numbers,
                // so nothing is removed or added.
                if (
                    (iTempIndex1 >= 0) &&
                    (iTempIndex2 >= 0)
                    )
                {
                    // do nothing
                }
                else if (iTempIndex1 >= 0)
                {
                    m_aiSelected.RemoveAt(iTempIndex1);
                    m_aiSelected.Add(iSelectNumber2);
                }
                else if (iTempIndex2 >= 0)
                {
                    m_aiSelected.RemoveAt(iTempIndex2);
                    m_aiSelected.Add(iSelectNumber1);
                }

                m_aiSelected.TrimExcess();
                m_aiSelected.Sort();
                blResult = true;
            }
            catch (Exception ex)
            {
                m_szErrorMessage = ex.Message;
                blResult = false;
            }
            return blResult;

        }

        /// <summary>
        /// Loads all settings and copy sets from szFilename. It returns false for a null or empty
        /// name or when any exception is caught. Parsing uses Convert.ToInt32 and
        /// Convert.ToBoolean, so a non-numeric count, width or selection number, or an exclusion
        /// kind other than True or False, throws and ends the read early; whatever was loaded
        /// before that point stays in the fields.
        /// </summary>
        public bool ReadCopySetFile(string szFilename)
        {
            bool blResult = false;
            int iLoop = 0;
            int iSubLoop = 0;
            int iKind = 0;
            bool blData = true;
            int iData = 0;
            string szData = "";
            try
            {
                if ((szFilename != null) && (szFilename.Length > 0))
                {
                    // InitData and ReadINIFile load the file into m_iniFile before any lookup;
                    // each GetPrivateProfileString call below passes the default returned when the
                    // key is missing.
                    m_iniFile.InitData(szFilename);
                    m_iniFile.ReadINIFile();
                    string szSectionName = "CopySet";
                    m_iTop = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Top", "0"));
                    m_iLeft = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Left", "0"));
                    m_iWidth = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Width", "734"));
                    m_iHeight = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Height", "710"));
                    m_iCopySetCount = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Count", "0"));

                    // Any stored text other than "0" sets the flag, so "1", "yes" and "00" all
                    // read as true.
                    szData = m_iniFile.GetPrivateProfileString(szSectionName, "CloseCopyingWindow", "0");
                    if (szData == "0")
                    {
                        m_blCloseCopyingWindow = false;
                    }
                    else
                    {
                        m_blCloseCopyingWindow = true;
                    }
                    m_iCopyingWindowWidth = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "CopyingWindowWidth", "641"));
                    m_iCopyingWindowHeight = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "CopyingWindowHeight", "477"));


                    m_iGridColCount = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "GridColCount", MAX_GRIDCOLUMN.ToString()));
                    // The value just read is discarded. The column count is forced to
                    // MAX_GRIDCOLUMN, so the width loop reads GridColWidth0 to GridColWidth4
                    // (default 60) and cannot run past the five-element array.
                    m_iGridColCount = MAX_GRIDCOLUMN;  // grid column change
                    for (iLoop = 0; iLoop < m_iGridColCount; iLoop++)
                    {
                        m_iGridColWidth[iLoop] = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "GridColWidth" + iLoop.ToString(), "60"));
                    }
                    // The lists are emptied only after the CopySet section has parsed, so an
                    // exception above leaves the previous copy sets and selection in place.
                    m_CopySet.Clear();
                    m_CopySet.TrimExcess();
                    m_aiSelected.Clear();
                    m_aiSelected.TrimExcess();

                    szSectionName = "Option";
                    string szKeyName = "CopyBufferSize";
                    szData = m_iniFile.GetPrivateProfileString(szSectionName, szKeyName, MAX_COPYBUFFERSIZE.ToString());
                    // If LIBMath.CheckNumber rejects the text, the 32768 default is used; a number
                    // it yields that is below 1 is raised to 1.
                    if (LIBMath.CheckNumber(szData, ref iData) == false)
                    {
                        iData = MAX_COPYBUFFERSIZE;
                    }
                    if (iData < 1)
                    {
                        iData = 1;
                    }
                    m_iCopyBufferSize = iData;
                    m_blMakeDirectoryYes = true;

                    szSectionName = "Select";
                    // Key "0" holds the whole selection as one comma-separated string, such as
                    // "0,2,5", which is split and parsed number by number.
                    int iSelectedCount = Convert.ToInt32(m_iniFile.GetPrivateProfileString(szSectionName, "Count", "0"));
                    szData = m_iniFile.GetPrivateProfileString(szSectionName, "0", "");
                    if (szData.Length > 0)
                    {
                        char[] szDelimiter = { ',' };
                        string[] aszData = szData.Split(szDelimiter);
                        for (iLoop = 0; iLoop < aszData.Length; iLoop++)
                        {
                            iData = Convert.ToInt32(aszData[iLoop]);
                            // Only numbers up to and including m_iCopySetCount are kept: with
                            // Count 3, a stored 3 is kept and a stored 4 is dropped. Each kept
                            // number goes through AddSelected, so the loaded list ends up sorted.
                            if (iData <= m_iCopySetCount)
                            {
                                AddSelected(iData);
                            }
                        }
                        iSelectedCount = m_aiSelected.Count;
                    }

                    // Each field of a set lives in its own section, with the set number as the
                    // key, for example From/0 and To/0 for the first set. Wildcards and exclusions
                    // use sections named with that number appended.
                    for (iLoop = 0; iLoop < m_iCopySetCount; iLoop++)
                    {
                        CCopySet cCopySet = new CCopySet();
                        szKeyName = iLoop.ToString();
                        cCopySet.FromDir = m_iniFile.GetPrivateProfileString("From", szKeyName, "");
                        cCopySet.ToDir = m_iniFile.GetPrivateProfileString("To", szKeyName, "");
                        cCopySet.Keyword = m_iniFile.GetPrivateProfileString("Keyword", szKeyName, "");
                        cCopySet.LastUpdate = m_iniFile.GetPrivateProfileString("LastUpdate", szKeyName, "");
                        cCopySet.TrashBoxName = m_iniFile.GetPrivateProfileString("Recycler", szKeyName, "");

                        // The stored text is compared with the integer text of each eTRASHBOXKIND
                        // member in turn. Anything that matches none of the four, including an
                        // empty or non-numeric string, becomes NOUSE.
                        szData = m_iniFile.GetPrivateProfileString("RecyclerOption", szKeyName, "0");
                        iKind = Convert.ToInt32(CCopySet.eTRASHBOXKIND.NOUSE);
                        if (iKind.ToString() == szData)
                        {
                            cCopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.NOUSE;
                        }
                        else
                        {
                            iKind = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_WINDOWS);
                            if (iKind.ToString() == szData)
                            {
                                cCopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_WINDOWS;
                            }
                            else
                            {
                                iKind = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_UNDER_TO);
                                if (iKind.ToString() == szData)
                                {
                                    cCopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_TO;
                                }
                                else
                                {
                                    iKind = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT);
                                    if (iKind.ToString() == szData)
                                    {
                                        cCopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT;
                                    }
                                    else
                                    {
                                        cCopySet.KindTrashBox = CCopySet.eTRASHBOXKIND.NOUSE;
                                    }
                                }
                            }
                        }

                        // Defaults differ per flag. A missing DeleteOnlyDestFile or DispSkip key
                        // means false, while missing SearchSubDir, DateNew, CopySizeDifference,
                        // IgnoreShareFile, FixAttribute or VerifyMD5 keys mean true.
                        szData = m_iniFile.GetPrivateProfileString("DeleteOnlyDestFile", szKeyName, "0");
                        if (szData == "0")
                        {
                            cCopySet.DeleteNoFileFrom = false;
                        }
                        else
                        {
                            cCopySet.DeleteNoFileFrom = true;
                        }

                        szData = m_iniFile.GetPrivateProfileString("SearchSubDir", szKeyName, "1");
                        if (szData == "0")
                        {
                            cCopySet.SubDir = false;
                        }
                        else
                        {
                            cCopySet.SubDir = true;
                        }


                        // The CopyUpdateFile section is tried first, and DateNew is read only when
                        // that value is missing or empty. WriteCopySetFile stores this flag under
                        // DateNew, so files it writes are read through the fallback.
                        szSectionName = "CopyUpdateFile";
                        szData = m_iniFile.GetPrivateProfileString(szSectionName, szKeyName, "");
                        if (szData.Length < 1)
                        {
                            szSectionName = "DateNew";
                            szData = m_iniFile.GetPrivateProfileString(szSectionName, szKeyName, "1");
                        }
                        if (szData == "0")
                        {
                            cCopySet.CopyUpdateFile = false;
                        }
                        else
                        {
                            cCopySet.CopyUpdateFile = true;
                        }

                        szSectionName = "CopySizeDifference";
                        szData = m_iniFile.GetPrivateProfileString(szSectionName, szKeyName, "1");
                        if (szData == "0")
                        {
                            cCopySet.CopySizeDifference = false;
                        }
                        else
                        {
                            cCopySet.CopySizeDifference = true;
                        }
                        szData = m_iniFile.GetPrivateProfileString("DispSkip", szKeyName, "0");
                        if (szData == "0")
                        {
                            cCopySet.DispSkipFile = false;
                        }
                        else
                        {
                            cCopySet.DispSkipFile = true;
                        }

                        // Same fallback scheme: a non-empty IgnoreErrorFile value wins, otherwise
                        // IgnoreShareFile is read with default "1"; the writer uses
                        // IgnoreErrorFile.
                        szData = m_iniFile.GetPrivateProfileString("IgnoreErrorFile", szKeyName, "");
                        if (szData.Length < 1)
                        {
                            szData = m_iniFile.GetPrivateProfileString("IgnoreShareFile", szKeyName, "1");
                        }
                        if (szData == "0")
                        {
                            cCopySet.IgnoreErrorFile = false;
                        }
                        else
                        {
                            cCopySet.IgnoreErrorFile = true;
                        }


                        // FixAttribute is stored in NoChangeAttrib; "0" clears it and any other
                        // text sets it.
                        szData = m_iniFile.GetPrivateProfileString("FixAttribute", szKeyName, "1");
                        if (szData == "0")
                        {
                            cCopySet.NoChangeAttrib = false;
                        }
                        else
                        {
                            cCopySet.NoChangeAttrib = true;
                        }
                        szData = m_iniFile.GetPrivateProfileString("VerifyMD5", szKeyName, "1");
                        if (szData == "0")
                        {
                            cCopySet.VerifyMD5 = false;
                        }
                        else
                        {
                            cCopySet.VerifyMD5 = true;
                        }

                        // A value that CheckNumber rejects falls back to
                        // CCopySet.DEFAULT_RETRYCOUNT; an accepted value is stored as returned,
                        // without a range check.
                        szData = m_iniFile.GetPrivateProfileString("RetryCount", szKeyName, CCopySet.DEFAULT_RETRYCOUNT.ToString());
                        if (LIBMath.CheckNumber(szData, ref iData))
                        {
                            cCopySet.RetryCount = iData;
                        }
                        else
                        {
                            cCopySet.RetryCount = CCopySet.DEFAULT_RETRYCOUNT;
                        }

                        // Wildcards are cleared first, so the set holds exactly WildCardCount
                        // patterns, read from section "WildCard" plus the set number; a missing
                        // entry within that count becomes "*.*".
                        cCopySet.ClearWildCard();
                        szData = m_iniFile.GetPrivateProfileString("WildCardCount", szKeyName, "0");
                        iData = Convert.ToInt32(szData);
                        szSectionName = "WildCard";
                        for (iSubLoop = 0; iSubLoop < iData; iSubLoop++)
                        {
                            szData = m_iniFile.GetPrivateProfileString(szSectionName + szKeyName, iSubLoop.ToString(), "*.*");
                            cCopySet.AddWildCard(szData);
                        }

                        // Each exclusion is built from two parallel sections, "ExclusionKind" and
                        // "ExclusionName" plus the set number, which share the key index. A
                        // missing kind reads as False and a missing name as an empty string.
                        cCopySet.ClearExclusionList();
                        szData = m_iniFile.GetPrivateProfileString("ExclusionCount", szKeyName, "0");
                        iData = Convert.ToInt32(szData);
                        for (iSubLoop = 0; iSubLoop < iData; iSubLoop++)
                        {
                            szData = m_iniFile.GetPrivateProfileString("ExclusionKind" + szKeyName, iSubLoop.ToString(), "False");
                            blData = Convert.ToBoolean(szData);
                            szData = m_iniFile.GetPrivateProfileString("ExclusionName" + szKeyName, iSubLoop.ToString(), "");

                            tyExclusion tyFolder = new tyExclusion(blData, szData);
                            cCopySet.AddExclusionList(tyFolder);
                        }

                        m_CopySet.Add(cCopySet);
                    }
                    // The array is rebuilt once after all sets are added; m_iCopySetCount already
                    // equals the list length here because the loop added exactly that many sets.
                    m_aCopySet = m_CopySet.ToArray();
                    blResult = true;
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
            return blResult;
        }


        /// <summary>
        /// Writes every setting, the selection and all copy sets to szFilename. It returns false
        /// for a null or empty name or a caught exception. The per-set loop runs to m_iCopySetCount
        /// and indexes m_CopySet, so the two must agree, as they do after the editing methods and a
        /// read.
        /// </summary>
        public bool WriteCopySetFile(string szFilename)
        {
            bool blResult = false;
            int iLoop = 0;
            int iSubLoop = 0;
            int iData = 0;
            string szData = "";
            string szSectionName;
            int iSelectedCount = 0;

            try
            {
                if ((szFilename != null) && (szFilename.Length > 0))
                {
                    // InitData points the shared INIFile at the target file, and the two flags are
                    // set before any key is written; WriteINIFile is called only after all keys
                    // are in place.
                    m_iniFile.InitData(szFilename);
                    m_iniFile.EndingBufferFlush = false;
                    m_iniFile.NewFile = true;
                    m_iniFile.WritePrivateProfileString("CopySet", "Top", m_iTop.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Left", m_iLeft.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Width", m_iWidth.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Height", m_iHeight.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Count", m_iCopySetCount.ToString());

                    // Booleans are written as "1" or "0", matching the reader, which treats only
                    // "0" as false.
                    if (m_blCloseCopyingWindow)
                    {
                        szData = "1";
                    }
                    else
                    {
                        szData = "0";
                    }
                    m_iniFile.WritePrivateProfileString("CopySet", "CloseCopyingWindow", szData);
                    m_iniFile.WritePrivateProfileString("CopySet", "CopyingWindowWidth", m_iCopyingWindowWidth.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "CopyingWindowHeight", m_iCopyingWindowHeight.ToString());

                    m_iniFile.WritePrivateProfileString("CopySet", "GridColCount", m_iGridColCount.ToString());
                    for (iLoop = 0; iLoop < m_iGridColCount; iLoop++)
                    {
                        m_iniFile.WritePrivateProfileString("CopySet", "GridColWidth" + iLoop.ToString(), m_iGridColWidth[iLoop].ToString());
                    }

                    m_iniFile.WritePrivateProfileString("Option", "CopyBufferSize", m_iCopyBufferSize.ToString());
                    if (m_blMakeDirectoryYes)
                    {
                        szData = "1";
                    }
                    else
                    {
                        szData = "0";
                    }
                    m_iniFile.WritePrivateProfileString("Option", "MakeDirectoryYes", szData);


                    // The selection is stored as one comma-separated string under Select/"0", so
                    // [1, 4] becomes "1,4". An empty selection writes an empty string, which the
                    // reader skips.
                    iSelectedCount = m_aiSelected.Count;
                    m_iniFile.WritePrivateProfileString("Select", "Count", iSelectedCount.ToString());
                    if (iSelectedCount > 0)
                    {
                        szData = m_aiSelected[0].ToString();
                        for (iLoop = 1; iLoop < iSelectedCount; iLoop++)
                        {
                            szData += ("," + m_aiSelected[iLoop].ToString());
                        }
                        m_iniFile.WritePrivateProfileString("Select", "0", szData);
                    }
                    else
                    {
                        m_iniFile.WritePrivateProfileString("Select", "0", "");
                    }

                    for (iLoop = 0; iLoop < m_iCopySetCount; iLoop++)
                    {
                        CCopySet cCopySet = m_CopySet[iLoop];
                        m_iniFile.WritePrivateProfileString("From", iLoop.ToString(), cCopySet.FromDir);
                        m_iniFile.WritePrivateProfileString("To", iLoop.ToString(), cCopySet.ToDir);
                        m_iniFile.WritePrivateProfileString("Keyword", iLoop.ToString(), cCopySet.Keyword);
                        m_iniFile.WritePrivateProfileString("LastUpdate", iLoop.ToString(), cCopySet.LastUpdate);
                        m_iniFile.WritePrivateProfileString("Recycler", iLoop.ToString(), cCopySet.TrashBoxName);
                        // A kind outside the four known members is written as NOUSE, the same
                        // fallback the reader applies.
                        if (cCopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.NOUSE)
                        {
                            szData = Convert.ToInt32(CCopySet.eTRASHBOXKIND.NOUSE).ToString();
                        }
                        else if (cCopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_WINDOWS)
                        {
                            szData = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_WINDOWS).ToString();
                        }
                        else if (cCopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_UNDER_TO)
                        {
                            szData = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_UNDER_TO).ToString();
                        }
                        else if (cCopySet.KindTrashBox == CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT)
                        {
                            szData = Convert.ToInt32(CCopySet.eTRASHBOXKIND.USE_UNDER_ROOT).ToString();
                        }
                        else
                        {
                            szData = Convert.ToInt32(CCopySet.eTRASHBOXKIND.NOUSE).ToString();
                        }
                        m_iniFile.WritePrivateProfileString("RecyclerOption", iLoop.ToString(), szData);
                        if (cCopySet.DeleteNoFileFrom == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("DeleteOnlyDestFile", iLoop.ToString(), szData);
                        if (cCopySet.SubDir == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("SearchSubDir", iLoop.ToString(), szData);

                        if (cCopySet.CopyUpdateFile == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        // Written under DateNew, the section the reader falls back to for
                        // CopyUpdateFile.
                        m_iniFile.WritePrivateProfileString("DateNew", iLoop.ToString(), szData);

                        szSectionName = "CopySizeDifference";
                        if (cCopySet.CopySizeDifference == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString(szSectionName, iLoop.ToString(), szData);

                        if (cCopySet.DispSkipFile == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("DispSkip", iLoop.ToString(), szData);

                        if (cCopySet.IgnoreErrorFile == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("IgnoreErrorFile", iLoop.ToString(), szData);


                        if (cCopySet.NoChangeAttrib == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("FixAttribute", iLoop.ToString(), szData);

                        if (cCopySet.VerifyMD5 == false)
                        {
                            szData = "0";
                        }
                        else
                        {
                            szData = "1";
                        }
                        m_iniFile.WritePrivateProfileString("VerifyMD5", iLoop.ToString(), szData);

                        m_iniFile.WritePrivateProfileString("RetryCount", iLoop.ToString(), cCopySet.RetryCount.ToString());

                        // Deletes wildcard keys that m_iniFile still holds beyond the new count.
                        // Starting at the count, it removes keys until the first missing one: with
                        // keys 0 to 4 present and 3 patterns now, keys 3 and 4 are deleted and the
                        // search stops at 5.
                        iData = cCopySet.GetWildCardCount();
                        for (; ; )
                        {
                            szData = m_iniFile.GetPrivateProfileString("WildCard" + iLoop.ToString(), iData.ToString(), "");
                            if (szData.Length < 1)
                            {
                                break;
                            }
                            m_iniFile.DeleteKey("WildCard" + iLoop.ToString(), iData.ToString());
                            iData++;
                        }

                        iData = cCopySet.GetWildCardCount();
                        m_iniFile.WritePrivateProfileString("WildCardCount", iLoop.ToString(), iData.ToString());
                        // Patterns are then written at keys 0 to count - 1, with the count under
                        // WildCardCount, matching how ReadCopySetFile loads them.
                        for (iData = 0; iData < (cCopySet.GetWildCardCount()); iData++)
                        {
                            szData = cCopySet.GetWildCard(iData);
                            m_iniFile.WritePrivateProfileString("WildCard" + iLoop.ToString(), iData.ToString(), szData);
                        }




                        // Leftover exclusion keys are removed the same way, with Kind and Name
                        // deleted together so the two sections stay aligned. When the set has no
                        // exclusions, both sections are removed whole.
                        iData = cCopySet.GetExclusionListCount();
                        if (iData > 0)
                        {
                            m_iniFile.FileName = szFilename;
                            for (; ; )
                            {
                                szData = m_iniFile.GetPrivateProfileString("ExclusionKind" + iLoop.ToString(), iData.ToString(), "");
                                if (szData.Length < 1)
                                {
                                    break;
                                }
                                m_iniFile.DeleteKey("ExclusionKind" + iLoop.ToString(), iData.ToString());
                                m_iniFile.DeleteKey("ExclusionName" + iLoop.ToString(), iData.ToString());
                                iData++;
                            }
                        }
                        else
                        {
                            m_iniFile.DeleteSection("ExclusionKind" + iLoop.ToString());
                            m_iniFile.DeleteSection("ExclusionName" + iLoop.ToString());
                        }

                        // The kind is written with bool.ToString(), giving "True" or "False",
                        // which Convert.ToBoolean parses on read.
                        iData = cCopySet.GetExclusionListCount();
                        m_iniFile.WritePrivateProfileString("ExclusionCount", iLoop.ToString(), iData.ToString());
                        for (iSubLoop = 0; iSubLoop < iData; iSubLoop++)
                        {
                            tyExclusion tyFolder = cCopySet.GetExclusionList(iSubLoop);
                            m_iniFile.WritePrivateProfileString("ExclusionKind" + iLoop.ToString(), iSubLoop.ToString(), tyFolder.Kind.ToString());
                            m_iniFile.WritePrivateProfileString("ExclusionName" + iLoop.ToString(), iSubLoop.ToString(), tyFolder.Filename);
                        }
                    }
                    m_iniFile.WriteINIFile();
                    blResult = true;
                }
            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
            return blResult;
        }


        /// <summary>
        /// Rewrites only the CopySet window and grid keys, leaving out copy sets, selection,
        /// options and CloseCopyingWindow. It points the INIFile at the file through FileName
        /// rather than InitData. The width loop runs to MAX_GRIDCOLUMN rather than GridColCount, so
        /// all five widths are written whatever count is stored.
        /// </summary>
        public bool WriteCopySetFileWindowState(string szFilename)
        {
            bool blResult = false;
            int iLoop = 0;

            try
            {
                if ((szFilename != null) && (szFilename.Length > 0))
                {
                    m_iniFile.FileName = szFilename;


                    m_iniFile.WritePrivateProfileString("CopySet", "Top", m_iTop.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Left", m_iLeft.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Width", m_iWidth.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Height", m_iHeight.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "Count", m_iCopySetCount.ToString());

                    m_iniFile.WritePrivateProfileString("CopySet", "GridColCount", m_iGridColCount.ToString());
                    for (iLoop = 0; iLoop < MAX_GRIDCOLUMN; iLoop++)
                    {
                        m_iniFile.WritePrivateProfileString("CopySet", "GridColWidth" + iLoop.ToString(), m_iGridColWidth[iLoop].ToString());
                    }

                    m_iniFile.WritePrivateProfileString("CopySet", "CopyingWindowWidth", m_iCopyingWindowWidth.ToString());
                    m_iniFile.WritePrivateProfileString("CopySet", "CopyingWindowHeight", m_iCopyingWindowHeight.ToString());



                    m_iniFile.WriteINIFile();
                    blResult = true;
                }

            }
            catch (Exception e)
            {
                m_szErrorMessage = e.Message;
            }
            return blResult;
        }


    }
}
