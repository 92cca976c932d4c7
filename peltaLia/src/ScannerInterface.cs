/*
 * Declares P/Invoke bindings into two native DLLs; GetBarCode and GetNote report a COMPL_CODE
 * status, while the list, delete and port-settings calls return plain integers whose meaning is
 * not defined here.
 */
using System;
using System.Runtime.InteropServices;

namespace peltaLia
{
    public class ScannerInterface
    {  
        /// <summary>
        /// The file name is forced to an ANSI string by LPStr despite CharSet.Auto, and the baud
        /// rate crosses as an 8-byte unsigned value.
        /// </summary>
        [DllImport("GetBarCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern COMPL_CODE GetBarCode( 
                Int16 comm_port_no, 
                [MarshalAs(UnmanagedType.U8)]
                Int64 baud_rate, 
                [MarshalAs(UnmanagedType.LPStr)]
                string pen_filename );

        /// <summary>
        /// Parameter order differs from GetBarCode: file name first, then port and baud.
        /// </summary>
        [DllImport("GetBarCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern COMPL_CODE GetNote(
                [MarshalAs(UnmanagedType.LPStr)]string pen_filename, //ファイル名
                System.Int16 comm_port_no, //COM 番号
                System.Int64 baud_rate //ボーレート
        ); //使用方法：getNote(ファイル名;com 番号;ボーレート)

        /// <summary>
        /// Int-backed so it matches a native int return; 1 is the OK code.
        /// </summary>
        public enum COMPL_CODE : int
        {
            COMP_CODE_FAIL = 0,
            COMP_CODE_OK = 1,
            COMP_CODE_COMM_FAILURE = 2,
            COMP_CODE_NO_FOLDER = 3,
            COMP_CODE_NO_FILE = 4,
            COMP_CODE_GET_FAILURE = 5,
            COMP_CODE_SAVE_FAILURE = 6,
            COMP_CODE_INTERNAL_TRAP = 7,
        }

        [DllImport("GetBarCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int ListFiles([MarshalAs(UnmanagedType.LPStr)] string folderName);        
        

        [DllImport("GetBarCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int DeleteFileFomPen([MarshalAs(UnmanagedType.LPStr)]string folderName, [MarshalAs(UnmanagedType.LPStr)]string fileName);
        
        /// <summary>
        /// Lives in a separate DLL from the calls above.
        /// </summary>
        [DllImport("ComMngr.dll", CharSet = CharSet.Auto)]
        public static extern Int16 ComMngr_CommSettings(Int16 port, Int64 baudrate, int ir_drv);
    }
}
