using System;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// Declarations for gimapi32.dll. Every call returns plain Int32 codes that have to be compared
/// against the constants below for the specific call.
/// </summary>
internal static class Gimapi32
{
    #region GIMAPI32.dll
    /////////////////////////////////////
    //////    Constant definitions    ///
    public const Int32 GIM_INIT_OK = 0;
    /// <summary>
    /// Zero is also GIM_INIT_OK, GM_OK and FIND_ER_DIAGNOTFOUND, so a returned 0 can only be read
    /// against the call that produced it.
    /// </summary>
    public const Int32 FIND_UNIQUE_OK = 0;
    public const Int32 LIST_FIND_OK = 1;
    public const Int32 FILE_CFG_ER = -2;
    public const Int32 HARDWARE_ER = -3;
    public const Int32 FILE_LOCAT_ER = -4;
    public const Int32 FILE_COMPAT_ER = -5;
    public const Int32 INIT_PROC_NOT_CALLED = -1;
    public const Int32 GIM_INIT_FAILED = -15;
    public const Int32 FIND_ER_DIAGNOTFOUND = 0;
    public const Int32 FAIL_MALLOC = -6;
    public const Int32 FIND_ER_INVALIDREC = -16;
    public const Int32 FIND_ER_ADM = -9;
    public const Int32 FIND_ER_NET = -8;
    public const Int32 FIND_ER_BRNETID = -23;
    public const Int32 FIND_ER_BEAM = -10;
    public const Int32 FIND_ER_SA = -11;
    public const Int32 FIND_ER_POL = -17;
    public const Int32 FIND_ER_ER = -13;
    public const Int32 FIND_ER_REAS = -12;
    public const Int32 FIND_ER_TYPE = -14;
    /// <summary>
    /// Shares -8 with FIND_ER_NET, so the name that applies depends on which call returned it.
    /// </summary>
    public const Int32 GET_ER_FIND_NOT_CALLED = -8;
    public const Int32 DB_ERROR = -33;
    public const Int32 GM_OK = 0;
    public const Int32 GM_DIAG_NOT_LOADED = -34;
    public const Int32 GM_INVALID_INDEX = -35;
    public const Int32 GM_WRONG_DIAG_TYPE = -36;
    public const Int32 GM_WRONG_DATA = -37;
    public const Int32 GM_GXT_ERROR = -38;
    public const Int32 GM_FILE_ERROR = -39;
    public const Int32 GM_DIAG_EXIST = -40;
    /// <summary>
    /// Each length counts the terminating null, because a ByValTStr field keeps at most SizeConst-1
    /// characters. For example, ADM_LEN 4 leaves 3 characters and NETNAME_LEN 31 leaves 30.
    /// </summary>
    public const Int32 TRANSID_LEN = 10;
    public const Int32 ADM_LEN = 4;
    public const Int32 NETNAME_LEN = 31;
    public const Int32 BEAM_LEN = 9;
    public const Int32 ER_LEN = 2;
    public const Int32 POLARIZ_LEN = 2;
    public const Int32 SRVAREA_LEN = 31;
    public const Int32 REASON_LEN = 2;
    public const Int32 DIAGTYPE_LEN = 5;
    public const Int32 SRVRGN_LEN = 21;
    public const Int32 RGNFLAG_LEN = 2;
    public const Int32 METHOD_LEN = 3;
    public const Int32 DATE_LEN = 26;
    public const Int32 USERNAME_LEN = 26;
    public const Int32 PSW_LEN = 26;
    public const Int32 DIAG_TYPE_LEN = 5;
    public const Int32 ELL_PATTERN_LEN = 13;
    public const Int32 DIAG_NO_LEN = 4;
    public const Int32 SEQ_NO_LEN = 4;
    /// <summary>
    /// The NGSO type codes are up to 5 characters (for example "ESPAT"), so 6 leaves room for the
    /// terminator.
    /// </summary>
    public const Int32 NGSO_DIAGTYPE_LEN = 6;
    public const Int32 NGSO_TITLE_LEN = 101;
    public const Int32 GIMAPIVERSION_LEN = 30;
    public const Int32 GM_MAX_DB_NAME_LEN = 70;
    public const Int32 GM_MAX_DB_FOLDER_LEN = 190;
    public const Int32 GM_MAX_HISTORY_MSG_LEN = 255;
    public const string UNKNOWN = "?";
    public const string QUERY = "??";
    /// <summary>
    /// The diagram type codes are padded with spaces to 4 characters, and the padding is part of
    /// the value. DIAGTYPE_LEN 5 fits the 4 characters plus the terminator.
    /// </summary>
    public const string CO_DIAG = "CO  ";
    public const string SA_DIAG = "SA  ";
    public const string GSO_DIAG = "GSO ";
    public const string SACO_DIAG = "SACO";
    public const string ES_DIAG = "ES  ";
    public const string SS_DIAG = "SS  ";
    /// <summary>
    /// The one-letter codes fit the 2-byte ER, Reason and Polariz fields. C_REAS and C_POL are both
    /// "C", so only the field tells them apart.
    /// </summary>
    public const string E_FLAG = "E";
    public const string R_FLAG = "R";
    public const string A_REAS = "A";
    public const string B_REAS = "B";
    public const string C_REAS = "C";
    public const string N_REAS = "N";
    public const string P_REAS = "P";
    public const string C_POL = "C";
    public const string X_POL = "X";
    /// <summary>
    /// These are powers of two, so each flag occupies its own bit.
    /// </summary>
    public const Int32 CO_DIAG_FLAG = 1;
    public const Int32 SA_DIAG_FLAG = 2;
    public const Int32 GSO_DIAG_FLAG = 4;
    /// <summary>
    /// The unit codes are not in name order (DEG 0, GRD 1, RAD 2), so compare against the constants
    /// rather than relying on their order.
    /// </summary>
    public const Int32 RAD_UNIT = 2;
    public const Int32 DEG_UNIT = 0;
    public const Int32 GRD_UNIT = 1;
    public const Int32 R360 = 0;
    public const Int32 R180 = 1;
    public const string CO_METH = "CO";
    public const string CA_METH = "CA";
    public const string CF_METH = "CF";
    public const Int32 GM_LOG_TO_MSGBOX = 2;
    public const Int32 GM_LOG_TO_FILE = 1;
    public const string GM_NGSO_NON_AP4 = "NOAP4";
    public const string GM_NGSO_ANTGAIN_ELEVANG = "AGEA";
    public const string GM_NGSO_SPREADLOSS_ELEVANG = "SLEA";
    public const string GM_NGSO_ES_PATTERN = "ESPAT";
    public const string GM_NGSO_SPECTRUM_MASK = "SMK";
    public const string GM_NGSO_SS_PATTERN = "SSPAT";
    public const string GM_NGSO_AFFECTED_REGION = "AFRGN";
    public const string GM_NGSO_SERVICE_AREA = "SA";
    /// <summary>
    /// The picture formats start at 101, which keeps them apart from the values 1 and 2 of
    /// GM_PICTURE and GM_BINARY.
    /// </summary>
    public const Int32 GM_PICT_JPEG = 101;
    public const Int32 GM_PICT_BMP = 102;
    public const Int32 GM_PICT_GIF = 103;
    public const Int32 GM_PICT_PNG = 104;
    public const Int32 GM_PICT_TIF = 105;
    public const Int32 GM_PICTURE = 1;
    public const Int32 GM_BINARY = 2;

    /// <summary>
    /// Entry points written as "#n" bind by ordinal, not by name. The C# method name can change
    /// freely, but the number must match the export table of gimapi32.dll.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#30", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmInit(Int32 hWnd, Int32 ShowMessage, Int32 ToDebug, Int32 OpenRefDB);

    /// <summary>
    /// Binds by name without ExactSpelling, so with the default ANSI character set the runtime may
    /// also match gmInit2A. UnmanagedType.Bool passes bOpenRefDb as a 4-byte BOOL, the same width
    /// as the Int32 flags of gmInit. The LogFilePath text in each GM_LOGINFO is copied to a native
    /// ANSI string that exists only for the duration of the call.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "gmInit2")]
    public static extern Int32 gmInit2(ref GM_LOGINFO pDebugLogInfo, ref GM_LOGINFO pErrorLogInfo, [MarshalAsAttribute(UnmanagedType.Bool)] bool bOpenRefDb);

    [DllImport("gimapi32.dll", EntryPoint = "#52", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern void gmExit();

    [DllImport("gimapi32.dll", EntryPoint = "#27", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern void gmFreeBuffer();

    /// <summary>
    /// The byte array is pinned and passed as a bare pointer, so writes land directly in lpData and
    /// the library cannot check its length.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#28", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCopyData(Int32 hWnd, Int32 dwStart, Int32 dwCount, byte[] lpData, Int32 bFree);

    [DllImport("gimapi32.dll", EntryPoint = "#97", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmSetBuffer(ref GIMFINDRECEX lpFindRec, byte[] pBuffer, Int32 iSize, Int32 iDiagType, string szMethod, float fSatPos);

    [DllImport("gimapi32.dll", EntryPoint = "#26", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetBufAddress();

    [DllImport("gimapi32.dll", EntryPoint = "#25", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetBufSize();

    /// <summary>
    /// A StringBuilder is passed as a native buffer of its current capacity, so set the capacity
    /// before the call.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#24", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetListItem(Int32 hWnd, Int32 ItemNumber, StringBuilder lpItem);

    /// <summary>
    /// GIMFINDRECEX marshals to 104 bytes. Its ten ANSI text fields take 4+31+2+10+9+2+2+3+31+5 =
    /// 99 bytes, one padding byte aligns Reserved to offset 100, and Reserved adds 4. The native
    /// record must match this order and these sizes, so no field may be reordered, resized or
    /// added.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#42", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmFindDiagEx(Int32 hWnd, ref GIMFINDRECEX lpFindRec, ref Int32 pflag);

    /// <summary>
    /// The argument order differs from the field order of GIMFINDRECEX: NetName comes before Adm,
    /// and the network ID comes last.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#49", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern void gmSetFindEx(ref GIMFINDRECEX lpFindRec, string lpNetName, string lpAdm, string lpBeam, string lpEr, string lpPolariz, string lpSrv_Area_No, string lpReason, string lpDiagType, string lpNtwkID);

    [DllImport("gimapi32.dll", EntryPoint = "#48", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmShowDiagEx(Int32 hWnd, ref GIMFINDRECEX lpFindRec);

    [DllImport("gimapi32.dll", EntryPoint = "#47", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetSatPosEx(Int32 hWnd, ref GIMFINDRECEX lpFindRec, Byte Unit, Byte Range, ref float OrbPosition);

    /// <summary>
    /// NetworkID is passed here as an Int32, while the find record carries it as text of up to 9
    /// characters.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#113", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetSatPosEx2(Int32 hWnd, Int32 NetworkID, Byte Unit, Byte Range, ref float OrbPosition);

    /// <summary>
    /// Unlike its neighbours this binds by export name, and ExactSpelling stops the runtime trying
    /// a suffixed variant, so renaming the method breaks the binding.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetDiagDataEx(Int32 hWnd, ref GIMFINDRECEX pFindRec);

    /**********************************************************************
     *                           DATA STRUCTURES                          *
     **********************************************************************/
    /// <summary>
    /// Structure containing information used for searching for interference diagrams.
    /// This may be used with the following API calls:
    ///     gmFindDiagEx         - To search for network diagrammes using search terms supplied in the structure.
    ///     gmShowDiagEx         - To show the diagramme that matches the diagramme refered to in the search structure.
    ///     gmGetSatPosEx1 and 2 - To get the orbital position of the diagrammes network.
    ///     gmGetDiagDataEx      - To get diagramme data.
    ///     gmArcGetBoresights   - To get the boresight data for an ARC diagramme type.
    ///     gmArcGetContour      - To get the contour data for an ARC diagramme type.
    ///     gmArcGetContourPoints- To get contour points for a contour in an ARC diagramme type.
    ///	    gmArcGetEllipse      - To get ellipse data for an ARC diagramme type.
    ///	    gmArcGetInfo         - To get ARC data for an ARC diagramme type.
    ///     gmGsoGetInfo         - To get GSO diagram data for a GSO diagramme type.
    ///     gmGsoGetPoints       - To get GSO diagram data for a GSO diagramme type.
    ///	    gmSaGetInfo          - To get Service Area diagramme data for an SA diagramme type. 
    ///	    gmSaGetRegion        - To get Service Area diagramme data for an SA diagramme type.
    ///     gmSaGetRegionPoints  - To get region points for a region in a Service Area diagramme.
    ///     gmPatternGetInfo     - To get earth station pattern information for an ES diagramme type.
    ///	    gmPatternGetPoints   - To get earth station pattern data for an ES diagramme type.
    ///     gmDiagExport         - To export the selected diagram to a gxt file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GIMFINDRECEX
    {
        /// <summary>
        /// The ADM (Advanced Publication Information System) reference. 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ADM_LEN)]
        public string Adm;
        /// <summary>
        /// The name of the satellite network.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NETNAME_LEN)]
        public string NetName;
        /// <summary>
        /// Reason for coordination or plan entry (V13.79)  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = REASON_LEN)]
        public string Reason;
        /// <summary> 
        /// The Network ID of the diagramme (V13.79)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string NetworkID;
        /// <summary>
        /// The beam name associated with the diagramme (e.g. National11, Epsilon Wide)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BEAM_LEN)]
        public string Beam;
        /// <summary>
        /// Attribute of the beam E - Existing beam or R - Required beam
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ER_LEN)]
        public string ER;
        /// <summary>
        /// The polarisation of the beam (C - Circular polarisation, X - Linear Polarisation)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = POLARIZ_LEN)]
        public string Polariz;
        /// <summary>
        /// The service area number for the diagramme/beam.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        public string Srv_Area_No;
        /// <summary>
        /// The service area name for the diagramme/beam.(V13.80)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SRVAREA_LEN)]
        public string Srv_Area_Name;
        /// <summary> 
        /// Diagramme type - CO, GSO, SA, ES, SS
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DIAGTYPE_LEN)]
        public string DiagType;
        /// <summary>
        /// Reserved area not used by calling function
        /// </summary>
        public Int32 Reserved;
    }
    /// <summary>
    /// Structure containing information used for searching both adv diagramme and ngso diagramme.
    /// This may be used with the following API calls:
    ///     gmNGsoSetFind 		 -  To set up the find record with search terms.
    ///     gmNGsoFindDiag       -  To search for advances diagramme using search terms supplied in the structure.
    ///	    gmNGsoShowDiag		 -  To show the NGSO diagramme information in the GUI.
    ///	    gmNGsoDBSaveDiag	 -  To save an NGSO diagramme to the NGSO diagramme database.
    ///	    gmNGsoDBDeleteDiag	 -  To delete an NGSO diagramme from the NGSO diagramme database.
    ///	    gmNGsoGetDiagData	 -  To obtaining the data associated with the diagram.
    ///     gmNGsoGetDataType    -  To determine the data type associated with the diagram. (V13.88)
    ///     gmNGsoDiagExport     -  To export the selected NGSO diagram to a gxt file.
    ///     gmNGsoDiagImport     -  To import (add) an NGSO diagram to the open database from a gxt file (V13.79)
    ///     gmNGsoSAGetInfo      -  To get the number of regions within the service area obtained from a previous
    ///                             call to gmNGsoGetData. This function can only be used if a ngso diagram with a 
    ///                             service area data has been opened.
    ///     gmNGsoSAGetRegion    -  To get the points that comprise a region within a service area obtained from a
    ///                             previous call to gmNGsoGetData. This function can only be used if a ngso diagram 
    ///                             with a service areadata has been opened.
    ///     gmNGsoSAGetWindow    -  To get the coordinates of the rectangle encompassing the service arealoaded by
    ///                             gmNGsoGetData. This function can only be used if a ngso diagram with a service area
    ///                             data has been opened. (V13.88)
    ///     gmNGsoPictureGetInfo -  To get the picture information from an NGSO  that contains a picture. (V13.88)
    ///     GmNGsoPictureGetData -  To load the picture data from an NGSO that contains a picture. (V13.88)
    ///     gmNGsoGetTotalAdm    -  To get the total number of different diagrams for a same administration,which displaying
    ///                             different content such as spectrum mask & ES, If it is 1, no need to provide advanced search.
    ///     gmNGsoGetTotalNet    -  To get the total number of different diagrams for a network id, if it is 1, no need to provide
    ///                             advanced search.(V15.90)
    ///     gmNGsoGetTotaldiag   -  To get the total number of different diagrams for all advanced search UOC(V15.90) 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct GIMNGSOFINDREC
    {
        /// <summary> 
        /// The ADM (Advanced Publication Information System) reference.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ADM_LEN)]
        public string Adm;
        /// <summary>
        /// The network name of the satellite network.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NETNAME_LEN)]
        public string NetName;
        /// <summary>
        /// Reason for coordination or plan entry(V13.79)  
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = REASON_LEN)]
        public string Reason;
        /// <summary>
        /// The Network ID of the diagrammev
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string BR_NetID;
        /// <summary>
        /// The beam name associated with the diagramme (e.g. National11, Epsilon Wide)
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BEAM_LEN)]
        public string Beam;
        /// <summary>
        /// Attribute of the beam E - Existing beam or R - Required beam
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ER_LEN)]
        public string ER;
        /// <summary>
        /// The sequence number referenced with the results produced in GIM-NGSO are designed to have a unique identifier – the 
        /// Diagram Number. The double-click on one of the result rows will produce a plot for that particular antenna, whether 
        /// a ngso agso or es diagram
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DIAG_NO_LEN)]
        public string DiagNo;
        /// <summary>
        /// As in GIMFINDRECEX, field order and SizeConst fix the native layout here. The text
        /// fields take 4+31+2+10+9+2+4+4+6 = 72 bytes, so Reserved sits at offset 72 and the record
        /// is 76 bytes. SeqNo keeps at most 3 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SEQ_NO_LEN)]
        public string SeqNo;
        /// <summary>
        /// Diagramme type 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NGSO_DIAGTYPE_LEN)]
        public string DiagType;
        /// <summary>
        /// Reserved area not used by calling function
        /// </summary>
        public Int32 Reserved;
    }
    /// <summary>
    /// Contains a longitude, latitude pair.
    /// </summary>
    public struct GM_COORDINATE
    {
        /// <summary>
        /// The longitude component of the coordinate.
        /// </summary>
        public float Lng;
        /// <summary>
        /// The latitude component of the coordinate.
        /// </summary>
        public float Lat;
    }
    /// <summary>
    /// Structure containing log information.
    /// </summary>
    public struct GM_LOGINFO
    {
        /// <summary>
        /// Is the current log enabled?
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.Bool)]
        public bool Enable;
        /// <summary>
        /// What is the output?
        /// </summary>
        public Int32 Output;
        /// <summary>
        /// Path to log file.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.LPStr)]
        public string LogFilePath;
    }
    #endregion

    #region GIMAPI32.dll CO specific  methods
    /// <summary>
    /// GM_COORDINATE has no StructLayout attribute, so C# lays it out sequentially as 8 bytes with
    /// longitude first. That is the reverse of the latitude-then-longitude order of the array pairs
    /// elsewhere.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDiagGetWindow(ref GIMFINDRECEX pFindRec, Int32 iRange, ref GM_COORDINATE pLowLeft, ref GM_COORDINATE pUpRight);

    /// <summary>
    /// Size both arrays from the pNumBoresights returned by gmCOGetInfo, since only pointers reach
    /// the library.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCOGetBoresights(ref GIMFINDRECEX pFindRec, ref float pGains, float[] pLatitudes, float[] pLongitudes);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCOGetContour(ref GIMFINDRECEX pFindRec, Int32 iIndex, ref float pGain, ref Int32 pNumPoints);

    /// <summary>
    /// Only a pointer to each array's first element is passed, so the library cannot see the array
    /// length. Size both arrays from the pNumPoints that gmCOGetContour returns for the same
    /// iIndex.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCOGetContourPoints(ref GIMFINDRECEX pFindRec, Int32 iIndex, float[] pLatitudes, float[] pLongitudes);

    /// <summary>
    /// szPatternCode receives a buffer no larger than the StringBuilder's capacity.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCOGetEllipse(ref GIMFINDRECEX pFindRec, ref float pCenterLat, ref float pCenterLong, ref float pMinorAxis, ref float pMajorAxis,
        ref float pOrientation, ref float pRotationError, ref float pPointingError, ref float pBeamlet, StringBuilder szPatternCode);

    /// <summary>
    /// The method codes CO_METH, CA_METH and CF_METH are 2 characters, and METHOD_LEN 3 allows for
    /// them plus the terminator.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmCOGetInfo(ref GIMFINDRECEX pFindRec, ref float pSatPos, StringBuilder szMethod, ref Int32 pNumBoresights, ref Int32 pNumContours);
    #endregion

    #region GIMAPI32.dll GSO specific  methods
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGSOGetInfo(ref GIMFINDRECEX pFindRec, ref float pSatPos, ref float pLongLeft, ref float pLongRight, ref float pGainLow,
        ref float pGainHigh, ref Int32 pNumPoints);

    /// <summary>
    /// Size both arrays from the pNumPoints returned by gmGSOGetInfo, since only pointers reach the
    /// library.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGSOGetPoints(ref GIMFINDRECEX pFindRec, float[] pLongitudes, float[] pGains);
    #endregion

    #region GIMAPI32.dll SA specific  methods
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmSAGetInfo(ref GIMFINDRECEX pFindRec, ref float pSatPos, ref Int32 pNumRgn, ref Int32 pNumRgnEx);

    /// <summary>
    /// szName receives a buffer only as large as the StringBuilder's capacity.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmSAGetRegion(ref GIMFINDRECEX pFindRec, Int32 bExcludedRegion, Int32 iIndex, StringBuilder szName, ref Int32 bIsDiscrete, ref Int32 pNumPoints);

    /// <summary>
    /// Size both arrays from the pNumPoints that gmSAGetRegion returns for the same bExcludedRegion
    /// and iIndex.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmSAGetRegionPoints(ref GIMFINDRECEX pFindRec, Int32 bExcludedRegion, Int32 iIndex, float[] pLatitudes, float[] pLongitudes);
    #endregion

    #region GIMAPI32.dll ES specific  methods
    /// <summary>
    /// The point count is a 16-bit short, unlike the Int32 counts of the other Info calls, so it
    /// cannot go above 32767.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmPatternGetInfo(ref GIMFINDRECEX pFindRec, ref float pSatPos, ref double pMinOffAxisAngle, ref double pMaxOffAxisAngle,
        ref double pMinGain, ref double pMaxGain, ref short pPtCount);

    /// <summary>
    /// These arrays hold doubles, while every other point call uses float. An array of the wrong
    /// element type would make the library read or write at the wrong offsets.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmPatternGetPoints(ref GIMFINDRECEX pFindRec, double[] pOffAxisAngles, double[] pGains);
    #endregion

    #region GIMAPI32.dll gxt file handling methods
    /// <summary>
    /// The path is converted to the system ANSI code page, so characters missing from that page
    /// cannot reach the library unchanged.
    /// </summary>
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDiagExport(ref GIMFINDRECEX pFindRec, string szGxtFilePath);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDiagImport(ref GIMFINDRECEX pFindRec, string szGxtFilePath);
    #endregion

    #region GIMAPI32.dll ADM diagram database handling methods
    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBCreate(Int32 hWnd, string szName, string szLocation, Int32 bEmptyExist);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmContainerBrowse(Int32 hWnd, StringBuilder szContainerName, StringBuilder szContainerPath, StringBuilder szDbName);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBBrowsePrivate(Int32 hWnd, Int32 bBrowsePrivate, string szName, string szLocation);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBSaveDiag(Int32 hWnd, ref GIMFINDRECEX pFindRec, string szName, string szLocation, Int32 bFailOnExist, string szMessage);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBSaveDiagEx(Int32 hWnd, ref GIMFINDRECEX pFindRec, string szSrvAreaName, string szName, string szLocation, Int32 bFailOnExist, string szMessage);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBDeleteDiag(Int32 hWnd, ref GIMFINDRECEX pFindRec, string szDbName, string szDbLocation);

    [DllImport("gimapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmDBDeleteNotice(Int32 hWnd, ref Int32 iNoticeId, string szDbName, string szDbLocation);
    #endregion
    
    #region GIMAPI32.dll NGSO diagram database handling methods
    // gmNGso function prototypes

    /* Advances diagramme search function*/
    [DllImport("gimapi32.dll", EntryPoint = "#82", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoSetFind(out GIMNGSOFINDREC lpFindRec, string lpBRNetID, string lpNetName, string lpAdm, string lpReason, string lpBeam,
            string lpEr, string lpDiagNo, string lpSeqNo, string lpDiagType);

    /// <summary>
    /// The record goes in by ref here, so its current contents are copied in, whereas gmNGsoSetFind
    /// takes it as out. pflag is out and need not be initialised.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#85", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoFindDiag(Int32 hWnd, ref GIMNGSOFINDREC lpFindRec, out Int32 pflag);

    [DllImport("gimapi32.dll", EntryPoint = "#86", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoShowDiag(Int32 hWnd, ref GIMNGSOFINDREC lpFindRec);

    [DllImport("gimapi32.dll", EntryPoint = "#89", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoDBSaveDiag(Int32 hWnd, ref GIMNGSOFINDREC pFindRec, string szDbName, string szDbLocation, Int32 bFailOnExist, string szMessage);

    [DllImport("gimapi32.dll", EntryPoint = "#87", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoDBDeleteDiag(Int32 hWnd, ref GIMNGSOFINDREC pFindRec, string szDbName, string szDbLocation);

    [DllImport("gimapi32.dll", EntryPoint = "#88", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetDiagData(Int32 hWnd, ref GIMNGSOFINDREC pFindRec);

    [DllImport("gimapi32.dll", EntryPoint = "#119", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetDataType(ref GIMNGSOFINDREC pFindRec, ref Int32 pDataType);

    [DllImport("gimapi32.dll", EntryPoint = "#90", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetTotalAdm(Int32 hWnd);

    [DllImport("gimapi32.dll", EntryPoint = "#91", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetTotalNet(Int32 hWnd);

    [DllImport("gimapi32.dll", EntryPoint = "#92", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetTotalDiag(Int32 hWnd);

    [DllImport("gimapi32.dll", EntryPoint = "#93", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoDiagExport(ref GIMNGSOFINDREC pFindRec, string szGxtFilePath);

    [DllImport("gimapi32.dll", EntryPoint = "#94", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoDiagImport(ref GIMNGSOFINDREC pFindRec, string szGxtFilePath);

    [DllImport("gimapi32.dll", EntryPoint = "#95", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetInfo(ref GIMNGSOFINDREC pFindRec, out Int32 pPictureType, out Int32 pWidth, out Int32 pHeight, out Int32 pByteCount);

    /// <summary>
    /// Size the byte array from the pByteCount of an earlier info call; the library receives only a
    /// pointer.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#96", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoGetPicture(ref GIMNGSOFINDREC pFindRec, byte[] pPictureBytes);
    #endregion

    #region GIMAPI32.dll version methods

    /// <summary>
    /// The version text is written into the StringBuilder's buffer, so its capacity must be set
    /// first. GIMAPIVERSION_LEN is the length declared for this text.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#22", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmGetGIMAPIVersion(StringBuilder lpVersion);

    /// <summary>
    /// The outputs here are 64-bit, while the outputs of gmNGsoGetInfo with the same names are
    /// 32-bit. Each declaration's widths must match its own export, so the two cannot be swapped.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#120", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoPictureGetInfo(ref GIMNGSOFINDREC pFindRec, ref Int64 pPictureType, ref Int64 pWidth, ref Int64 pHeight, ref Int64 pByteCount);

    [DllImport("gimapi32.dll", EntryPoint = "#122", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoSAGetInfo(ref GIMNGSOFINDREC pFindRec, ref Int32 pNumRgn, ref Int32 pNumRgnEx);

    [DllImport("gimapi32.dll", EntryPoint = "#123", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoSAGetRegion(ref GIMNGSOFINDREC pFindRec, Int32 bExcludedRegion, Int32 iIndex, StringBuilder szName, ref Int32 pbIsDiscrete, ref Int32 pNumPoints);

    /// <summary>
    /// Size both arrays from the pNumPoints that gmNGsoSAGetRegion returns for the same
    /// bExcludedRegion and iIndex.
    /// </summary>
    [DllImport("gimapi32.dll", EntryPoint = "#124", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoSAGetRegionPoints(ref GIMNGSOFINDREC pFindRec, Int32 bExcludedRegion, Int32 iIndex, float[] pLatitudes, float[] pLongitudes);

    [DllImport("gimapi32.dll", EntryPoint = "#125", ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Int32 gmNGsoSAGetWindow(ref GIMNGSOFINDREC pFindRec, Int32 iRange, ref GM_COORDINATE pLowLeft, ref GM_COORDINATE pUpRight);
    #endregion

}
