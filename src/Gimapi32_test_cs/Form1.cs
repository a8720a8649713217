using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

namespace Gimapi32_test_cs
{
    public partial class Form1 : Form
    {
        #region DllImport
        /// <summary>
        /// SetDllDirectory changes the DLL search path for the whole process, not just for this
        /// form.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SetDllDirectory(string lpPathName);

        #endregion

        /// <summary>
        /// One record type serves three list levels. Beam lists fill BeamName and EmiRcp,
        /// diagram-type lists fill DiagType, and SA lists put the service area number in DiagNo.
        /// </summary>
        class BeamInfo
        {
            public string BeamName;
            public string EmiRcp;
            public string DiagType;
            public string DiagNo;
        }

        #region ClassConstructor 
        public Form1()
        {
            InitializeComponent();
        }
        #endregion


        #region ButtonClickHandlers

        private void uiGmSetBufferButton_Click(object sender, EventArgs e)
        {
            var connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Password=<PASSWORD>;User ID=guest;Data Source=c:\\projects\\gimsdb_update\\grefdb.mdb;Persist Security Info=True;Jet OLEDB:System database=m:\\br_data\\space\\access_db\\gims.mdw";
            using (var conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                var sql =
@"SELECT diagram.ntc_id, beam_name, emi_rcp, co_cross, area_no, diag_type, data_size, data_block, long_nom, method 
              FROM diagram, notice
              WHERE diagram.ntc_id=notice.ntc_id 
              AND diagram.ntc_id=? AND beam_name=? AND emi_rcp=? AND co_cross=? AND diag_type=?";

                var cmd = new OleDbCommand(sql, conn);
                // OLE DB binds "?" placeholders by position, not by name. The AddWithValue calls
                // must stay in the same order as the placeholders in the WHERE clause.
                cmd.Parameters.AddWithValue("@ntc_id", 112500125);
                cmd.Parameters.AddWithValue("@beam_name", "DCKN");
                cmd.Parameters.AddWithValue("@emi_rcp", "E");
                cmd.Parameters.AddWithValue("@co_cross", "C");
                cmd.Parameters.AddWithValue("@diag_type", "CO");
                var reader = cmd.ExecuteReader();
                reader.Read();

                // These casts need data_size to come back as Int32 and long_nom as Single. Any
                // other column type throws InvalidCastException.
                var dataSize = (int)reader["data_size"];
                
                byte[] dataBlock = new byte[dataSize];
                reader.GetBytes(reader.GetOrdinal("data_block"), 0, dataBlock, 0, dataSize);

                
                Gimapi32.gmInit(0,0,0,0);

                var localGmRec = new Gimapi32.GIMFINDRECEX();
                Gimapi32.gmSetBuffer(ref localGmRec, dataBlock, dataSize, Gimapi32.CO_DIAG_FLAG, (string)reader["method"],(float)reader["long_nom"]);
                
                var satPos = 0f;
                var method = new StringBuilder(Gimapi32.METHOD_LEN);
                int numBoresights = 0;
                int numContours = 0;

                Gimapi32.gmCOGetInfo(ref localGmRec, ref satPos, method, ref numBoresights, ref numContours);
                Gimapi32.gmExit();
                MessageBox.Show(string.Format("Sat. Pos = {0}\nMethod = {1}\nBoresights = {2}\nContours = {3}",
                    satPos, method, numBoresights, numContours));
            }
        }

        private void uiSetGimapi32LibraryLocationButton_Click(object sender, EventArgs e)
        {

            var fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // Setting the search path and then doing an init/exit pair means the call into the
                // library happens while the chosen folder is on the search path. A load that this
                // call triggers therefore resolves gimapi32.dll from that folder.
                SetDllDirectory(fbd.SelectedPath);

                Gimapi32.gmInit(0, 0, 0, 0);
                Gimapi32.gmExit();
                
                // Only the text box is a valid source of info to be exploited
                uiLibraryFolderTextBox.Text = fbd.SelectedPath;

                // From this point on, lets not depend on the location of DLL from
                // any other place other than the path specified in the text box.
                SetDllDirectory("");
            }
        }
        
        private void uiLibraryFolderTextBox_TextChanged(object sender, EventArgs e)
        {
            var trimmedText = uiLibraryFolderTextBox.Text;
            // A bare drive like "D:" gets a backslash so it is checked as the drive root.
            // Path.Combine then gives "D:\gimapi32.dll" rather than a path relative to that
            // drive's current folder.
            if (trimmedText.Length > 1 && trimmedText[trimmedText.Length-1] == ':')
            {
                trimmedText += @"\";
            }
            const string gimsApiLibraryName = "gimapi32.dll";
            // This runs on every keystroke. The library is loaded only once the text names an
            // existing folder that contains gimapi32.dll.
            if (Directory.Exists(trimmedText) && File.Exists(Path.Combine(trimmedText, gimsApiLibraryName)))
            {
                SetDllDirectory(trimmedText);
                Gimapi32.gmInit(0,0,0,0);
                Gimapi32.gmExit();
                SetDllDirectory("");
            }
        }


        static bool CheckGainContourDiagramExist(int aNtcId, string anAdm, string aNtfRsn, string aSatName, string aBeamName, string anEmiRcpFlag, string aCoCrossFlag)
        {
            // The last gmInit argument is 1 here. Export passes 0 only when it will browse a
            // private database afterwards.
            Gimapi32.gmInit(0, 0, 0, 1);

            var gimFindRecEx = new Gimapi32.GIMFINDRECEX();

            // Any flag other than "E" searches receive diagrams. The polarisation is always "C"
            // here, whatever aCoCrossFlag holds. Diagram type codes are four characters wide, so
            // the trailing spaces in "CO  ", "GSO ", "SA  " and "ES  " must stay.
            Gimapi32.gmSetFindEx(ref gimFindRecEx, aSatName, anAdm, aBeamName, anEmiRcpFlag=="E"?"E":"R", "C", "0", aNtfRsn, "CO  ", aNtcId.ToString());
            var diagCount = 0;
            var diagFound = Gimapi32.gmFindDiagEx(0, ref gimFindRecEx, ref diagCount);

            Gimapi32.gmExit();

            // Only exactly one match counts as found. Zero or several matches both return false.
            return diagFound == 1;
        }

        static bool CheckAGGSODiagramExist(int aNtcId, string anAdm, string aNtfRsn, string aSatName, string aBeamName, string anEmiRcpFlag, string aCoCrossFlag)
        {
            Gimapi32.gmInit(0, 0, 0, 1);

            var gimFindRecEx = new Gimapi32.GIMFINDRECEX();

            Gimapi32.gmSetFindEx(ref gimFindRecEx, aSatName, anAdm, aBeamName, anEmiRcpFlag, aCoCrossFlag, "0", aNtfRsn, "GSO ", aNtcId.ToString());
            var diagCount = 0;
            var diagFound = Gimapi32.gmFindDiagEx(0, ref gimFindRecEx, ref diagCount);

            Gimapi32.gmExit();

            return diagFound == 1;
        }

        /// <summary>
        /// Find count of service areas for a given beam
        /// </summary>
        /// <param name="aNtcId">Notice Id</param>
        /// <param name="aBeamName">Beam name to find the service areas for</param>
        /// <param name="anEmiRcp">'E' = Emit / 'R' = receive</param>
        /// <returns>Count of service areas or 0 if none was found</returns>
        private int GetServiceAreaCountForBeam(int aNtcId, string aBeamName, string anEmiRcp)
        {
            // Number of service areas for the beam
            int serviceAreaCountForBeam = 0;

            // Initialize GIMS API. 
            Gimapi32.gmInit(0, 0, 0, 1);

            Gimapi32.GIMFINDRECEX findRecEx = new Gimapi32.GIMFINDRECEX();


            // To count the service areas that exist for the beam + emit_rcp, we set the .SA_No to "?" -> any value is valid. 
            // This means that all of them are found and returned
            Gimapi32.gmSetFindEx(ref findRecEx, "", "", aBeamName, anEmiRcp, "C", "?", "", "", aNtcId.ToString());

            int searchResult = 0;

            // Diag Count (used to keep track of how many satellites/frq ranges to go trough) set to 0
            int diagCount = 0;

            // Being a given beam, there can only be one beam with the same name and emi_rcp flag
            // for one notice. This means that the usual condition of searchResult == 1 doesn't
            // work with this case, because that result will always be 1 while at the same time providing
            // us information on how many service areas there are.
            searchResult = Gimapi32.gmFindDiagEx(0, ref findRecEx, ref diagCount);
            // The search returns one list entry per service area, and diagCount stays 1 for a
            // single matching beam. For example, a beam with 3 service areas gives 3. A diagCount
            // other than 1 gives 0.
            if (searchResult >= 1 && diagCount == 1)
            {
                serviceAreaCountForBeam = searchResult;
            }

            Gimapi32.gmExit();

            // 0 if nothing was found
            return serviceAreaCountForBeam;
        }

        private void uiCheckDiagExistBtn_Click(object sender, EventArgs e)
        {
            var gainContourDiagExist = CheckGainContourDiagramExist(117500026, "PNG", "N", "PACIFISAT-6", "SEA_KU", "E", "C");
            MessageBox.Show("Diag found = " + gainContourDiagExist.ToString());

            var aggsoDiagExist = CheckAGGSODiagramExist(117500026, "PNG", "N", "PACIFISAT-6", "SEA_KU", "E", "C");
            MessageBox.Show("Diag found = " + aggsoDiagExist.ToString());

            MessageBox.Show("SA count = " + GetServiceAreaCountForBeam(117500026, "SEA_KU", "E").ToString());
        }


        /// <summary>
        /// Exports any diagram in a source notice into a target notice
        /// </summary>
        /// <param name="aSrcNtcId">Source Notice ID</param>
        /// <param name="aTgtNtcId">Target Notice ID</param>
        /// <param name="aSrcDbLocation">Source database location</param>
        /// <param name="aSrcDBName">Source database name</param>
        /// <param name="aTargetDbLocation">Target database location</param>
        /// <param name="aTargetDbName">Target database name</param>
        /// <param name="anIsCreateTargetDb">Whether to create target database</param>
        /// <param name="anIsOverwriteDiagram">Whether to overwrite existing diagrams</param>
        private void Export(
            int aSrcNtcId,
            int aTgtNtcId,
            string aSrcDbLocation,
            string aSrcDBName,
            string aTargetDbLocation,
            string aTargetDbName,
            bool anIsCreateTargetDb,
            bool anIsOverwriteDiagram)
        {

            Gimapi32.GIMFINDRECEX gmfrSrc = new Gimapi32.GIMFINDRECEX();
            Gimapi32.GIMFINDRECEX gmfrTmp = new Gimapi32.GIMFINDRECEX();

            // variable used to receive GIMS API function return values
            int m_nRetVal = 9999;
            int m_nDiagCount = 9999;

            // the source db only needs to be browsed when a source db has been given
            bool isSDbBrowseNeeded = !(aSrcDbLocation.Length == 0 && aSrcDBName.Length == 0);


            // GIMS API initialization
            m_nRetVal = Gimapi32.gmInit(0, 0, 0, isSDbBrowseNeeded ? 0 : 1);
            // A failed init aborts before any database is opened or created.
            if (m_nRetVal != 0)
            {
                throw new ApplicationException(String.Format("GIMS initialization failed with code {0}", m_nRetVal));
            }

            // Select source GIMS DB only if there is a need to browse DBs
            if (isSDbBrowseNeeded)
            {
                m_nRetVal = Gimapi32.gmDBBrowsePrivate(0, 1, aSrcDBName,
                                                       aSrcDbLocation);
                if (m_nRetVal != 0)
                {
                    throw new ApplicationException(String.Format("GIMS private DB open failed with code {0}", m_nRetVal));
                }
            }

            // Create target GIMS DB
            if (anIsCreateTargetDb)
            {
                m_nRetVal = Gimapi32.gmDBCreate(0, aTargetDbName, aTargetDbLocation, 1);
                if (m_nRetVal != 0)
                {
                    throw new ApplicationException(String.Format("GIMS database creation failed with code {0}", m_nRetVal));
                }
            }

            gmfrSrc.NetworkID = aSrcNtcId.ToString();

            // 1) Find the adm and reason for the notice to be exported
            Gimapi32.gmSetFindEx(ref gmfrTmp, "?", "", "", "", "", "", "", "", aSrcNtcId.ToString());
            m_nRetVal = Gimapi32.gmFindDiagEx(0, ref gmfrTmp, ref m_nDiagCount);

            // The list item is read into a 35-character buffer, so longer entries are cut to that
            // size.
            var netList = new StringBuilder(35);
            Gimapi32.gmGetListItem(0, 0, netList);

            // At this point the network list string is of the following format <netname><reason>
            var netRegex = new Regex("<(.*)><(.*)>", RegexOptions.IgnoreCase);
            var m = netRegex.Match(netList.ToString());

            gmfrSrc.NetName = m.Groups[1].ToString();
            gmfrSrc.Reason = m.Groups[2].ToString();
            Gimapi32.gmFreeBuffer(); // free whatever memory was allocated. otherwhise new items will be appended!!

            // 2) Now that we have a network name, lets find ADM for that network
            Gimapi32.gmSetFindEx(ref gmfrTmp, gmfrSrc.NetName, "", "", "", "", "", "", "", "?");
            m_nRetVal = Gimapi32.gmFindDiagEx(0, ref gmfrTmp, ref m_nDiagCount);

            var admList = new StringBuilder(19);
            Gimapi32.gmGetListItem(0, 0, admList);

            // At this point the adm list string holds three bracketed fields, the last one being the adm
            var admRegex = new Regex(@"<.*><.*><(.*)>", RegexOptions.IgnoreCase);
            m = admRegex.Match(admList.ToString());

            gmfrSrc.Adm = m.Groups[1].ToString();
            Gimapi32.gmFreeBuffer(); // free whatever memory was allocated. otherwhise new items will be appended!!

            // 3) List of diagrams
            //    NOTE: now we already know the ADM and Reason, and we also have the network ID. 
            //          The three fields that are need to retrieved are Beam name, ER flag and polarization
            Gimapi32.gmSetFindEx(ref gmfrTmp, "", "", "?", "", "", "", "", "", aSrcNtcId.ToString());
            m_nRetVal = Gimapi32.gmFindDiagEx(0, ref gmfrTmp, ref m_nDiagCount);

            // Collect the diag names into the list of strings
            var diagBeamNames = new List<string>();

            // The return value of gmFindDiagEx is used as the number of list items to read.
            for (int i = 0; i < m_nRetVal; i++)
            {
                StringBuilder strBeam = new StringBuilder(13);
                Gimapi32.gmGetListItem(0, i, strBeam);

                diagBeamNames.Add(strBeam.ToString());
            }

            // now with all the diagrams ready, we can now free the previously allocated memory
            Gimapi32.gmFreeBuffer();


            foreach (var beam in diagBeamNames)
            {
                // An entry like "NAME<E/C>" gives beam "NAME", flag "E" and polarisation "C". Each
                // of the last two must be a single character.
                var m2 = new Regex(@"(.*)<(.)/(.)>", RegexOptions.IgnoreCase).Match(beam);

                // Now intialize with the corresponding value
                gmfrSrc.Beam = m2.Groups[1].ToString();
                gmfrSrc.ER = m2.Groups[2].ToString();
                gmfrSrc.Polariz = m2.Groups[3].ToString();

                {
                    // BEAM NON-GEO AGGSO
                    gmfrSrc.NetworkID = aSrcNtcId.ToString();
                    gmfrSrc.DiagType = "CO  ";
                    gmfrSrc.Srv_Area_Name = "";
                    gmfrSrc.Srv_Area_No = "0";
                    LoadSaveDiagram(aTgtNtcId, aTargetDbLocation, aTargetDbName, anIsOverwriteDiagram, ref gmfrSrc);
                }

                {
                    //  ADD BEAM GSO NON-GEO AGGSO
                    gmfrSrc.NetworkID = aSrcNtcId.ToString();
                    gmfrSrc.DiagType = "GSO ";
                    gmfrSrc.Srv_Area_Name = "";
                    gmfrSrc.Srv_Area_No = "0";
                    LoadSaveDiagram(aTgtNtcId, aTargetDbLocation, aTargetDbName, anIsOverwriteDiagram, ref gmfrSrc);
                }

                // At this point we already have the beam name and the emit per pol
                // and now we need to do one more iteration
                {
                    // LoadSaveDiagram takes gmfrSrc by ref and overwrites NetworkID with the
                    // target ID after a successful load. Every search must reset it to the source
                    // ID first, or it would look for the diagram under the target notice.
                    gmfrSrc.NetworkID = aSrcNtcId.ToString();

                    // Set the SA_NO to "?" to list all service areas of the given beam + emit_pol
                    var saCount = 0;
                    // The SA search uses gmfrTmp so that the beam, flag and polarisation fields in
                    // gmfrSrc stay intact for the saves below.
                    Gimapi32.gmSetFindEx(ref gmfrTmp, "", "", gmfrSrc.Beam, gmfrSrc.ER, gmfrSrc.Polariz, "?", "", "", gmfrSrc.NetworkID);
                    saCount = Gimapi32.gmFindDiagEx(0, ref gmfrTmp, ref m_nDiagCount);

                    
                    var saBeamNames_ = new List<System.Tuple<string, string>>();   // NOTE: this array has the duplicates in insertion order -> this will be used in gmGetListItem
                    for (int j = 0; j < saCount; j++)
                    {
                        StringBuilder strtmp = new StringBuilder(34);
                        Gimapi32.gmGetListItem(0, j, strtmp);

                        // An entry like "3<AREA>" gives Item1 "3", stored as the SA number, and
                        // Item2 "AREA", stored as the SA name.
                        var m3 = Regex.Match(strtmp.ToString(), @"(.*)<(.*)>");

                        saBeamNames_.Add(new System.Tuple<string, string>(m3.Groups[1].ToString(),m3.Groups[2].ToString()));
                    }
                    Gimapi32.gmFreeBuffer();

                    // Now we need to iterate over the found SAs and export the diagrams
                    foreach (var saBeamName in saBeamNames_)
                    {
                        gmfrSrc.NetworkID = aSrcNtcId.ToString();
                        gmfrSrc.DiagType = "SA  ";
                        gmfrSrc.Srv_Area_Name = saBeamName.Item2;
                        gmfrSrc.Srv_Area_No = saBeamName.Item1;

                        LoadSaveDiagram(aTgtNtcId, aTargetDbLocation, aTargetDbName, anIsOverwriteDiagram, ref gmfrSrc);
                    }
                }
            }

        }

        private static void LoadSaveDiagram(int aTgtNtcId, string aTargetDbLocation, string aTargetDbName, bool anIsOverwriteDiagram, ref Gimapi32.GIMFINDRECEX gmfrSrc)
        {
            var m_nRetVal = -999;
            var m_nDiagCount = -999;

            // Try to find the diagram specified
            var diagFound = Gimapi32.gmFindDiagEx(0, ref gmfrSrc, ref m_nDiagCount);
            // Only a unique match is loaded and saved. Zero or several matches are skipped
            // silently.
            if (diagFound == 1)
            {
                // and load from SRC BD
                var dataLength = Gimapi32.gmGetDiagDataEx(0, ref gmfrSrc);
                if (dataLength > 0)
                {
                    // Now that we have found diagram, we need to associate it with the target notice id
                    gmfrSrc.NetworkID = aTgtNtcId.ToString();

                    // And save to TGT DB
                    m_nRetVal = Gimapi32.gmDBSaveDiag(0, ref gmfrSrc, aTargetDbName, aTargetDbLocation,
                                                      anIsOverwriteDiagram ? 0 : 1, "");
                    // GM_DIAG_EXIST is tolerated so that a diagram that may not be overwritten does
                    // not abort the rest of the export.
                    if (m_nRetVal != 0 && m_nRetVal != Gimapi32.GM_DIAG_EXIST)
                    {
                        throw new ApplicationException(
                            String.Format("Failed to save diagram with error code {0}", m_nRetVal));
                    }

                    // free received buffers (memory allocated by gm_get_diag_data_ex function)
                    Gimapi32.gmFreeBuffer();
                }
            }
        }

        private void uiGmNoticeExport_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Choose a source database");

            var srcDbLocation = new StringBuilder(Gimapi32.GM_MAX_DB_FOLDER_LEN);
            var srcDbName = new StringBuilder(Gimapi32.GM_MAX_DB_NAME_LEN);
            var dummyStr = new StringBuilder(190);

            // A zero result from the browse ends the handler without exporting.
            if (Gimapi32.gmContainerBrowse(0, dummyStr, srcDbLocation, srcDbName) == 0)
                return;

            var srcNtcIdDialog = new InputDialog("Enter notice ID to export");

            if (srcNtcIdDialog.ShowDialog() == DialogResult.Cancel)
                return;

            var tgtNtcIdDialog = new InputDialog("Enter target notice ID");

            if (tgtNtcIdDialog.ShowDialog() == DialogResult.Cancel)
                return;

            MessageBox.Show("Choose a target database");

            var tgtDbLocation = new StringBuilder(Gimapi32.GM_MAX_DB_FOLDER_LEN);
            var tgtDbName = new StringBuilder(Gimapi32.GM_MAX_DB_NAME_LEN);

            if (Gimapi32.gmContainerBrowse(0, dummyStr, tgtDbLocation, tgtDbName) == 0)
                return;

            try
            {
                // Non-numeric notice IDs make Convert.ToInt32 throw FormatException, which the
                // catch below does not handle. The target database is not created, and existing
                // diagrams are overwritten.
                Export(Convert.ToInt32(srcNtcIdDialog.GetText()), Convert.ToInt32(tgtNtcIdDialog.GetText()),
                    srcDbLocation.ToString(), srcDbName.ToString(), tgtDbLocation.ToString(), tgtDbName.ToString(),
                    false, true);
            }
            catch (ApplicationException ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
            finally
            {
                Gimapi32.gmExit();
            }

            this.Cursor = Cursors.Default;
        }

        private List<int> RetrieveAllNoticeIds(string aDbPath, string aDbName)
        {
            Gimapi32.gmInit(0, 0, 0, 0);

            Gimapi32.gmDBBrowsePrivate(0, 1, aDbName, aDbPath);

            List<int> retVal = new List<int>();

            Gimapi32.GIMFINDRECEX m_GMFall = new Gimapi32.GIMFINDRECEX();

            // Where to store the result of gmFindDiagEx
            int m_nRetVal = 0;

            // Diag Count (used to keep track of how many satellites/frq ranges to go trough) set to 0
            int m_nDiagCount = 0;

            // The "??" search lists networks. Each network is then searched with "?" in the notice
            // ID slot to list its notices.
            Gimapi32.gmSetFindEx(ref m_GMFall, "??", "", "", "", "", "", "", "", "");
            m_nRetVal = Gimapi32.gmFindDiagEx(0, ref m_GMFall, ref m_nDiagCount);

            List<string> NetworkIDs = new List<string>();
            for (int i = 0; i < m_nRetVal; i++)
            {
                StringBuilder NetworkID = new StringBuilder(32);
                Gimapi32.gmGetListItem(0, i, NetworkID);
                NetworkIDs.Add(NetworkID.ToString());
            }
            Gimapi32.gmFreeBuffer();

            foreach (string NetworkID in NetworkIDs)
            {
                Gimapi32.gmSetFindEx(ref m_GMFall, NetworkID, "", "", "", "", "", "", "", "?");
                m_nRetVal = Gimapi32.gmFindDiagEx(0, ref m_GMFall, ref m_nDiagCount);

                for (int i = 0; i < m_nRetVal; i++)
                {
                    StringBuilder strADMList = new StringBuilder(19);
                    Gimapi32.gmGetListItem(0, i, strADMList);
                    var defaultReg = new Regex("<(.*)><.*><.*>", RegexOptions.IgnoreCase);
                    Match m = defaultReg.Match(strADMList.ToString());
                    // The first bracketed field must be numeric. For example, "<123><X><Y>" adds
                    // 123, and a non-numeric field throws FormatException.
                    int ntc_id = Convert.ToInt32(m.Groups[1].ToString());
                    retVal.Add(ntc_id);
                }

                Gimapi32.gmFreeBuffer();
            }

            Gimapi32.gmExit();

            return retVal;
        }

        private void uiCompareEllipseButton_Click(object sender, EventArgs e)
        {
            var StartTime = System.DateTime.Now;
            // Where to store the result of gmFindDiagEx
            int m_nRetVal = 0;

            // Diag Count (used to keep track of how many satellites/frq ranges to go trough) set to 0
            int m_nDiagCount = 0;

            // Define a search structure with default settings
            Gimapi32.GIMFINDRECEX findrec = new Gimapi32.GIMFINDRECEX();

            // Init GIMAPI32 library
            Gimapi32.gmInit(0, 0, 0, 0);

            // Find the notice in private DB
            Gimapi32.gmDBBrowsePrivate(0, 1, "<GIMS_DB_NAME>",
                                      "<GIMS_DB_PATH>");
            // NOTE: Src path is the Gims db, Ref path is the Sps db
            OleDbConnection _conn_Sps = new OleDbConnection();
            // The SPS database is opened through Jet with an empty password for the admin user.
            _conn_Sps.ConnectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0; " + "Data Source={0}; User Id=admin; Password=", "<SPS_DB_PATH>");
            _conn_Sps.Open();
            var ellipseSearch = 
@"
        SELECT DISTINCT notice.ntc_id, adm, ntf_rsn, sat_name, long_nom, ntf_rsn,
                         s_beam.emi_rcp, beam_name, beamlet, bore_long, bore_lat, maj_axis, 
                         min_axis, orient, rot_acc, pnt_acc, pattern, gain, gain_x 
        FROM ((notice INNER JOIN geo ON notice.ntc_id=geo.ntc_id) 
                INNER JOIN s_beam ON s_beam.ntc_id = geo.ntc_id) 
                INNER JOIN ant_type ON s_beam.pattern_id = ant_type.pattern_id 
        WHERE maj_axis IS NOT NULL AND min_axis IS NOT NULL AND 
              (gain IS NOT NULL OR gain_x IS NOT NULL) AND
              ant_type.apl_name <> 'composite'
        ORDER BY sat_name ;";
        OleDbCommand cmd_Sps = _conn_Sps.CreateCommand();
            cmd_Sps.CommandText = ellipseSearch;
            OleDbDataReader SpsReader = cmd_Sps.ExecuteReader();

            int count = 0;
            int orientDiffCount = 0;

            // count includes every SPS row read, whether or not a matching diagram is found.
            while (SpsReader.Read())
            {
                Gimapi32.gmSetFindEx(ref findrec, SpsReader.GetString(SpsReader.GetOrdinal("sat_name")), 
                                                  SpsReader.GetString(SpsReader.GetOrdinal("adm")),
                                                  SpsReader.GetString(SpsReader.GetOrdinal("beam_name")),
                                                  SpsReader.GetString(SpsReader.GetOrdinal("emi_rcp")),
                                                  "C",
                                                  "0",
                                                  SpsReader.GetString(SpsReader.GetOrdinal("ntf_rsn")),
                                                  "CO  ",
                                                  SpsReader.GetInt32( SpsReader.GetOrdinal("ntc_id") ).ToString() );

                m_nRetVal = Gimapi32.gmFindDiagEx(0, ref findrec, ref m_nDiagCount);

                Gimapi32.gmGetDiagDataEx(0, ref findrec);

                // let`s get the ellipse data from db
                // Zero values for unknown values
                float minorAxis = 0;
                float majorAxis = 0;
                float lat = 0;
                float lon = 0;
                float rotationError = 0;
                float pointingError = 0;
                float beamlet = 0;
                float orient = 0;

                // get the Ellipse description from Db
                System.Text.StringBuilder pattern = new StringBuilder(Gimapi32.ELL_PATTERN_LEN);
                Gimapi32.gmCOGetEllipse(ref findrec, ref lat, ref lon, ref minorAxis, ref majorAxis, ref orient, ref rotationError, ref pointingError, ref beamlet, pattern);
                Gimapi32.gmFreeBuffer();

                float SpsOrient = SpsReader.GetFloat(SpsReader.GetOrdinal("orient"));
                if (SpsOrient != orient)
                {
                    orientDiffCount++;
                }

                count++;
            }

            _conn_Sps.Close();

            Gimapi32.gmExit();

            var EndTime = System.DateTime.Now;

            MessageBox.Show(StartTime.ToLongTimeString() + "\n" + EndTime.ToLongTimeString() + "\n" + count.ToString() + "\n" + orientDiffCount.ToString());
        }

        private void uiGetVersionButton_Click(object sender, EventArgs e)
        {
            var version = new StringBuilder(Gimapi32.GIMAPIVERSION_LEN);
            Gimapi32.gmGetGIMAPIVersion(version);

            // The version string needs at least 11 characters. The two characters at index 9 are
            // joined with the trimmed rest from index 11, otherwise Substring throws.
            MessageBox.Show(version.ToString().Substring(9, 2) + version.ToString().Substring(11).Trim());
        }

        static void getBeamInfoListNGSO(int beamCount, out List<BeamInfo> beamInfos)
        {
            beamInfos = new List<BeamInfo>();
            for (int i = 0; i < beamCount; i++)
            {
                StringBuilder strBeam = new StringBuilder(5000);
                int result = Gimapi32.gmGetListItem(0, i, strBeam);
                // Items for which gmGetListItem returns 0 are skipped, so the list can be shorter
                // than beamCount.
                if (result != 0)
                {
                    BeamInfo infoRec = new BeamInfo();

                    parseGmStringNonGeo(strBeam.ToString(), out infoRec.BeamName, out infoRec.EmiRcp);

                    beamInfos.Add(infoRec);
                }
            }

            Gimapi32.gmFreeBuffer();
        }

        static void parseGmStringNonGeo(string beamInfoStr, out string beamName, out string emiRcp)
        {
            // The greedy first group takes everything up to the last '<' that is followed by a
            // character. "BEAM1<E/C>" gives "BEAM1" and "E". A string that does not match gives
            // two empty strings.
            var defaultReg = new Regex("(.+)<(.).*", RegexOptions.IgnoreCase);
            Match m = defaultReg.Match(beamInfoStr);

            beamName = m.Groups[1].Value;
            emiRcp = m.Groups[2].Value;
        }

        static void getDiagTypeInfoList(int dtCount, out List<BeamInfo> diagTypes)
        {
            diagTypes = new List<BeamInfo>();
            for (int i = 0; i < dtCount; i++)
            {
                StringBuilder DTField = new StringBuilder(5000);
                int result = Gimapi32.gmGetListItem(0, i, DTField);
                if (result != 0)
                {
                    var diagTypeRec = new BeamInfo();
                    diagTypeRec.DiagType = DTField.ToString().Trim();
                    diagTypes.Add(diagTypeRec);
                }
            }

            Gimapi32.gmFreeBuffer();
        }

        static void getSaInfoList(int saCount, out List<BeamInfo> saNos)
        {
            saNos = new List<BeamInfo>();
            for (int i = 0; i < saCount; i++)
            {
                StringBuilder saField = new StringBuilder(100);
                int result = Gimapi32.gmGetListItem(0, i, saField);
                if (result != 0)
                {
                    var saRec = new BeamInfo();
                    parseSaString(saField.ToString(), out saRec.DiagNo);
                    saNos.Add(saRec);
                }
            }

            Gimapi32.gmFreeBuffer();
        }

        static void parseSaString(string saInfoStr, out string saNo)
        {
            // The first group runs to the last "><". "<3><AREA>" gives "3", but "<3><A><B>" gives
            // "3><A".
            var defaultReg = new Regex("<(.+)><.*", RegexOptions.IgnoreCase);
            Match m = defaultReg.Match(saInfoStr);

            saNo = m.Groups[1].Value;
        }

        private void uiNgsoDiagramsList_Click(object sender, EventArgs e)
        {
            var dbLocation = new StringBuilder(Gimapi32.GM_MAX_DB_FOLDER_LEN);
            var dbName = new StringBuilder(Gimapi32.GM_MAX_DB_NAME_LEN);
            var dummyStr = new StringBuilder(190);

            if (Gimapi32.gmContainerBrowse(0, dummyStr, dbLocation, dbName) == 0)
                return;

            var ntcIdDialog = new InputDialog("Enter notice ID ");

            if (ntcIdDialog.ShowDialog() == DialogResult.Cancel)
                return;

            var aNtcId = ntcIdDialog.GetText();

            Gimapi32.gmInit(0, 0, 0, 0);

            // Find the notice in private DB
            Gimapi32.gmDBBrowsePrivate(0, 1, dbName.ToString(), dbLocation.ToString());

            int diagCount = 0;
            var ngsoDiagrams = new StringBuilder();

            Gimapi32.GIMNGSOFINDREC lpNGSORec;
            lpNGSORec = new Gimapi32.GIMNGSOFINDREC();
            // The NGSO listing goes down three levels: beams, then diagram types per beam, then
            // service areas per type. Each helper reads its list and frees the buffer before the
            // next search replaces it.
            Gimapi32.gmNGsoSetFind(out lpNGSORec, aNtcId, null, null, null, "?", null, null, null, null);

            List<BeamInfo> beamInfo;
            getBeamInfoListNGSO(Gimapi32.gmNGsoFindDiag(0, ref lpNGSORec, out diagCount), out beamInfo);

            foreach (var beamInfoRec in beamInfo)
            {
                Gimapi32.gmNGsoSetFind(out lpNGSORec, aNtcId, null, null, null, beamInfoRec.BeamName, beamInfoRec.EmiRcp, null, null, "?");
                List<BeamInfo> diagInfoRec;
                getDiagTypeInfoList(Gimapi32.gmNGsoFindDiag(0, ref lpNGSORec, out diagCount), out diagInfoRec);

                foreach (var diagInfo in diagInfoRec)
                {
                    Gimapi32.gmNGsoSetFind(out lpNGSORec, aNtcId, null, null, null, beamInfoRec.BeamName,
                                           beamInfoRec.EmiRcp, "?", null, diagInfo.DiagType);

                    var saCount = Gimapi32.gmNGsoFindDiag(0, ref lpNGSORec, out diagCount);

                    if (saCount > 0)
                    {
                        List<BeamInfo> saInfoRec;
                        getSaInfoList(saCount, out saInfoRec);

                        foreach (var saInfo in saInfoRec)
                        {
                            ngsoDiagrams.AppendLine(string.Format("{0} {1} {2} {3}", beamInfoRec.BeamName, beamInfoRec.EmiRcp, diagInfo.DiagType, saInfo.DiagNo));
                        }
                    }
                }
            }

            Gimapi32.gmExit();

            MessageBox.Show(ngsoDiagrams.ToString());
        }

        private void uiLoadGSOPattern_Click(object sender, EventArgs e)
        {
            var dbLocation = new StringBuilder(Gimapi32.GM_MAX_DB_FOLDER_LEN);
            var dbName = new StringBuilder(Gimapi32.GM_MAX_DB_NAME_LEN);
            var dummyStr = new StringBuilder(190);

            if (Gimapi32.gmContainerBrowse(0, dummyStr, dbLocation, dbName) == 0)
                return;

            Gimapi32.gmInit(0, 0, 0, 0);

            // Find the notice in private DB
            Gimapi32.gmDBBrowsePrivate(0, 1, dbName.ToString(), dbLocation.ToString());

            // Where to store the result of gmFindDiagEx
            var m_nDiagCount = 0;

            // Define a search structure with default settings
            var findrec = new Gimapi32.GIMFINDRECEX();

            // Now select a specific diagram and check the data (diagram should exist in the test database supplied)
            Gimapi32.gmSetFindEx(ref findrec,
                              "SUISAT-12E",
                              "SUI",
                              "DOWN", 
                              "E", 
                              "C",
                              "1",
                              "N",
                              "ES  ",
                              "121061802");

            // Zero or a negative result means no diagram. Any positive count goes on to load the
            // first match.
            if (Gimapi32.gmFindDiagEx(0, ref findrec, ref m_nDiagCount) <= 0)
            {
                MessageBox.Show("Diagram not found");
                Gimapi32.gmExit();
                return;
            }

            // if diagram found, load it to memory
            Gimapi32.gmGetDiagDataEx(0, ref findrec);

            var satPos = 0f;
            double minAngle = 0.0,
                maxAngle = 0.0,
                minGain = 0.0,
                maxGain = 0.0;
            short ptCount = 0;
            // The summary box is shown only when the call returns 0. ptCount still sizes the
            // arrays either way, so it stays 0 if the call leaves it unset.
            if (Gimapi32.gmPatternGetInfo(ref findrec, ref satPos, ref minAngle, ref maxAngle, ref minGain, ref maxGain, ref ptCount) == 0)
            {
                MessageBox.Show(string.Format("Sat. Pos = {0}\nMin Angle={1}\nMax Angle={2}\nMinGain={3}\nMax Gain={4}\nPt Count={5}",
                    satPos, minAngle, maxAngle, minGain, maxGain, ptCount));
            }


            // Both arrays must be allocated to ptCount before the library fills them.
            var angles = new double[ptCount];
            var gains = new double[ptCount];

            Gimapi32.gmPatternGetPoints(ref findrec, angles, gains);
            Gimapi32.gmFreeBuffer();
            Gimapi32.gmExit();

            ShowPatternInExcel(angles, gains);
        }

        private void ShowPatternInExcel(IEnumerable<double> angles, IEnumerable<double> gains)
        {
            object missing = System.Reflection.Missing.Value;

            Excel.Application excel = new Excel.ApplicationClass();
            Excel.Workbook wb = excel.Workbooks.Add(Excel.XlSheetType.xlWorksheet);
            Excel.Worksheet ws = (Excel.Worksheet)excel.ActiveSheet;

            // Excel rows are 1-based, so the first value goes in A1.
            short rowsCount = 1;

            foreach (var angle in angles)
            {
                ws.get_Range(String.Format("A{0}", rowsCount++), System.Type.Missing).set_Value(System.Type.Missing, angle);
            }

            // Resetting the counter keeps each gain on the same row as its angle.
            rowsCount = 1;

            foreach (var gain in gains)
            {
                ws.get_Range(String.Format("B{0}", rowsCount++), System.Type.Missing).set_Value(System.Type.Missing, gain);
            }


            Excel.ChartObjects xlCharts = (Excel.ChartObjects)ws.ChartObjects(Type.Missing);
            // The arguments are left, top, width and height in points.
            Excel.ChartObject myChart = xlCharts.Add(240, 90, 468, 315);
            Excel.Chart chartPage = myChart.Chart;

            chartPage.ChartType = Excel.XlChartType.xlXYScatterLines;
            // After the loop rowsCount is one past the last row written. For example, 3 points
            // leave it at 4, which gives the range A1:B3.
            Excel.Range chartRange = ws.get_Range("A1", String.Format("B{0}", rowsCount - 1));
            chartPage.SetSourceData(chartRange, missing);

            // GetTempFileName creates an empty .tmp file. Appending ".xls" gives a separate name
            // such as "tmpA1.tmp.xls", and xlExcel8 writes the matching .xls format.
            var workbookPath = Path.GetTempFileName() + ".xls";
            wb.SaveAs(workbookPath, Excel.XlFileFormat.xlExcel8,
                      System.Type.Missing, System.Type.Missing, System.Type.Missing,
                      System.Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange,
                      System.Type.Missing, System.Type.Missing, System.Type.Missing,
                      System.Type.Missing, System.Type.Missing);
            wb.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing);
            // The workbook is closed first, so the saved file is opened afresh through its file
            // association.
            Process.Start(workbookPath);
        }

        #endregion

    }
}
