/*
 * Wraps a native headset library through P/Invoke and exposes its functions as public instance
 * methods, most of which forward their arguments unchanged. Devices are addressed in three ways.
 * Int handles come from OpenAVDEV and go to the flash, pairing, power and serial-memory calls.
 * IntPtr handles come from the public OpenDev overload and go to the write-protect pin calls.
 * Hexadecimal vendor and product ID strings go to the CX firmware calls. The only state the class
 * keeps is the pair of handle fields filled by OpenAVDEV; the progress queries take no handle, so
 * the progress they report is held inside the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace CyleRex
{
    public class DeviceInterface
    {
        /// <summary>
        /// Handle from the last OpenAVDEV call with headset true; nothing in this class reads it
        /// back, so callers must pass it to the other methods themselves.
        /// </summary>
        public int avheadsethandle;
        /// <summary>
        /// Handle from the last OpenAVDEV call with headset false, kept in the same way as the
        /// headset handle.
        /// </summary>
        public int avdonglehandle;

        /// <summary>
        /// The native result is one byte; GetFirmwareVer widens it to ushort, so versions range
        /// from 0 to 255.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern byte GetFWVER(int handle);

        /// <summary>
        /// EntryPoint binds this C# name to the export GetCXVer; vid and pid arrive here as numbers
        /// already parsed from hex strings by the wrappers.
        /// </summary>
        [DllImport("HeadsetDll.dll", EntryPoint = "GetCXVer", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt16 GetCXFWVER(UInt16 vid, UInt16 pid, int rpttypr, int featurerptlen, int inputrptlen, int outputrptlen);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern  bool DllInitialize();

        /// <summary>
        /// Opens a device by its 64-bit ID and returns an int handle. It shares its name with the
        /// public OpenDev overload below; OpenAVDEV reaches this one because it passes a single
        /// ulong.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int OpenDev(ulong deviceid);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool DevExist(uint vid, uint pid);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status ProgramFW(int handle, PartType partnumber , uint fwlines);

        /// <summary>
        /// The three ref arguments let the native side report back where verification failed and
        /// which byte it expected and received.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status VerifyFW(int handle, PartType partnumber, ref ulong failoffset, ref byte expecteddata, ref byte recievedata, uint fwlines);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool ResetDev(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool ShutDownDLL(int handle);

        /// <summary>
        /// Binds to the export GETProgress; it takes no handle.
        /// </summary>
        [DllImport("HeadsetDll.dll", EntryPoint = "GETProgress", CallingConvention = CallingConvention.Cdecl)]
        static extern Byte GetProgress();

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status SendPairCmd(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status SendCancelPairCmd(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status POWERNCMD(int handle, bool on);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status EnterBL(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status GetLinkStatus(int handle , bool headset,ref byte linkstatus);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status CloseDevHandle(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status EnterFlashMode(int handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status EraseMem(int handle , PartType partnumber, ulong len);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status MemWrite(int handle, PartType partnumber,int addr,int len);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status EraseWrongFW(int handle,bool headset);

        /// <summary>
        /// data is marshalled as a byte array while size is passed on its own, and nothing here
        /// checks that the array holds size bytes; RDSerialMEM takes the same arguments.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status WRSerialMEM(int handle,ushort ramaddr,ushort internalmem,uint eeprmaddr,ushort size,byte[] data);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status RDSerialMEM(int handle, ushort ramaddr, ushort internalmem, uint eeprmaddr, ushort size, byte[] data);

        /// <summary>
        /// Binds to the export GetFWLine, with CharSet.Auto letting the marshaller choose the
        /// string encoding for the returned text.
        /// </summary>
        [DllImport("HeadsetDll.dll", EntryPoint = "GetFWLine", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern string GetFirmwareLine(bool headset, uint linenum);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status GetSystemDeviceId(int handle, ref ulong deviceid);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Status GetsystemPairedArbDeviceID(int handle, ref ulong deviceid);

        /// <summary>
        /// Ansi marshalling converts fwfilepath to the system ANSI code page before the call,
        /// unlike the Auto setting on the other string imports.
        /// </summary>
        [DllImport("HeadsetDll.dll", EntryPoint = "UpgradeFirmware", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static extern bool UpgradeCXFirmware(UInt16 vid,UInt16 pid,bool verify,string fwfilepath);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int GetCXFWProgress();

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void SetCXFWProgress();

        /// <summary>
        /// Returns an IntPtr handle, a different kind from the int handles of OpenDev(ulong); the
        /// two write-protect pin functions take this kind.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr OpenDevice(uint VID, uint PID, int reporttype, int featurelen, int inputlen, int outputlen);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool SetWPPinDiretion(IntPtr handle, bool output);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool SetWPPinLevel(IntPtr handle);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool UnstallAudioDriver(uint VID,uint PID);

        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void EnumerationDevice();


        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool ResetHeadset(uint VID, uint PID);

        /// <summary>
        /// The only import from the second native library; Delay forwards to it.
        /// </summary>
        [DllImport("FWUpdaterDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void delay(float duration);


        [DllImport("HeadsetDll.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern bool DoStopSvc(string servicename);

        /// <summary>
        /// hwid is a single byte passed by reference, so the native side can hand back one byte
        /// through it.
        /// </summary>
        [DllImport("HeadsetDll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool GetHWID(ushort vid, ushort pid, int rpttypr, int featurerptlen, int inputrptlen, int outputrptlen,ref byte hwid);

        public void Delay(float duration)
        {
            delay(duration);
        }

        public bool UnstallDriver(uint VID, uint PID)
        {
            return UnstallAudioDriver(VID,PID);
        }

        public bool StopSvc(string servicename)
        {
            return DoStopSvc(servicename);
        }

        public void ReEnumerationDevice()
        {
            EnumerationDevice();
        }

        /// <summary>
        /// Overloads the private OpenDev(ulong) by signature, but calls OpenDevice and returns that
        /// function's IntPtr handle.
        /// </summary>
        public IntPtr OpenDev(uint vid, uint pid, int reporttype,int featurelen,int inputlen,int outputlen)
        {
            return OpenDevice(vid,pid, reporttype, featurelen, inputlen, outputlen);
        }

        public bool SetwpPinDiretion(IntPtr handle, bool output)
        {
            return SetWPPinDiretion(handle,output);
        }

        public bool SetwpPinLevel(IntPtr handle)
        {
            return SetWPPinLevel(handle);
        }

    
        public Status GetSystemDevID(int handle, ref ulong devid)
        {
            return GetSystemDeviceId(handle, ref devid);
        }

        public Status GetSystemPaireArbDevID(int handle, ref ulong devid)
        {
            return GetsystemPairedArbDeviceID(handle, ref devid);
        }

        public ushort GetFirmwareVer(int handle)
        {
            return GetFWVER(handle);
        }

        /// <summary>
        /// Both ID strings are parsed as hexadecimal, so "0520" becomes 0x0520 (1312). Text that is
        /// not hex throws FormatException, and values above FFFF, such as "10000", throw
        /// OverflowException.
        /// </summary>
        public UInt16 GetCXFirmwareVer(string strvid,string strpid, int rpttype, int featurerptlen,int inputrptlen,int outputrptlen)
        {
            UInt16 cxfw = GetCXFWVER(Convert.ToUInt16(strvid, 16), Convert.ToUInt16(strpid, 16), rpttype, featurerptlen, inputrptlen, outputrptlen);
            // The test compares text, not the parsed number, so only the exact string "0520" keeps
            // just the low byte: a result of 0x1234 becomes 0x34. An input such as "520" parses to
            // the same ID but is not masked.
            if(strpid=="0520")
            {
                cxfw = (UInt16) (cxfw & 0x00FF);
            }
            return cxfw;
        }

        public bool getHWID(string strvid,string strpid, int rpttype, int featurerptlen,int inputrptlen,int outputrptlen, ref byte hwid)
        {

            // Uses the same hex parsing and exceptions as GetCXFirmwareVer, but no product ID gets
            // special treatment here.
            return GetHWID(Convert.ToUInt16(strvid, 16), Convert.ToUInt16(strpid, 16), rpttype, featurerptlen, inputrptlen, outputrptlen,ref hwid);
        }

        public bool IsExist(uint vid, uint pid)
        {
            return DevExist(vid,pid);
        }

        public bool initAVDLL()
        {
            return DllInitialize();
        }


        /// <summary>
        /// Stores the new handle in the field that headset selects and returns it. Because the
        /// field is zeroed first, it holds 0 rather than an older handle if the native call throws.
        /// </summary>
        public int OpenAVDEV(UInt64 devid,bool headset)
        {
            if(headset)
            {
                avheadsethandle = 0;
                avheadsethandle = OpenDev(devid);
                return avheadsethandle;
            }

            avdonglehandle = 0;
            avdonglehandle =  OpenDev(devid);
            return avdonglehandle;
        }

        public Status ProgramFWData(int handle, PartType partnumber, uint fwlines)
        {
            return ProgramFW(handle, partnumber, fwlines);
        }

        public Status VerifyFWData(int handle, PartType partnumber ,ref ulong failoffset, ref byte expecteddata, ref byte recievedata, uint fwlines)
        {
            return VerifyFW(handle, partnumber,ref failoffset, ref expecteddata, ref recievedata, fwlines);
        }

        public bool ResetDevice(int handle)
        {
            return ResetDev(handle);
        }

        public bool ResetHeadsetDev(uint VID, uint PID)
        {
            return ResetHeadset(VID, PID);
        }

        /// <summary>
        /// Reads the progress exposed by GETProgress; it is separate from the CX progress read by
        /// GetCXFWupdateProgress.
        /// </summary>
        public Byte GetUpdateProgress()
        {
            return GetProgress();
        }

        public bool CloseDLL(int avhandle)
        {
            return ShutDownDLL(avhandle);
        }

        public Status SendDevPairCmd(int handle)
        {
            return SendPairCmd(handle);
        }

        public Status CancelPair(int handle)
        {
            return SendCancelPairCmd(handle);
        }


        public Status SendPowerCMD(int handle, bool on)
        {
            return POWERNCMD(handle, on);
        }

        public Status EnterBootloader(int handle)
        {
            return EnterBL(handle);
        }

        public Status GetDevMacState(int handle, bool headset,ref byte linkstatus)
        {
            return GetLinkStatus(handle,headset, ref linkstatus);
        }



        public Status FlashModeEnter(int handle)
        {
            return EnterFlashMode(handle);
        }

        /// <summary>
        /// The wrapper takes parttype last, while the native EraseMem expects it second, so the
        /// arguments are reordered here; WriteMem does the same.
        /// </summary>
        public Status MemErase(int handle,UInt64 len ,PartType parttype)
        {
            return EraseMem(handle, parttype, len);
        }

        public Status WriteMem(int handle,int addr ,int len ,PartType parttype)
        {
            return MemWrite(handle,parttype, addr, len);
        }

        /// <summary>
        /// Only positive handles reach the native close. A handle of 0, for example one left by
        /// OpenAVDEV when its call threw, or any negative value returns Status_NOT_SUPPORTED
        /// without a native call.
        /// </summary>
        public Status CloseHandle(int handle)
        {
            if(handle>0)
            return CloseDevHandle(handle);

            return Status.Status_NOT_SUPPORTED;           
        }

        public Status WriteSerialMEM(int handle , UInt16 ramaddr,UInt16 internalmem, UInt32 eeprmaddr,UInt16 size,Byte[] data)
        {
            return WRSerialMEM(handle, ramaddr, internalmem, eeprmaddr, size, data);
        }

        public Status ReadSerialMEM(int handle, UInt16 ramaddr, UInt16 internalmem, UInt32 eeprmaddr, UInt16 size, Byte[] data)
        {
            return RDSerialMEM(handle, ramaddr, internalmem, eeprmaddr, size, data);
        }

        /// <summary>
        /// Parses vid and pid as hex, with the same exceptions as GetCXFirmwareVer, then passes
        /// verify and the file path straight to UpgradeFirmware.
        /// </summary>
        public bool UpdateCXFW(string strvid,string strpid,bool verify,string fwfilepath)
        {
            return UpgradeCXFirmware(Convert.ToUInt16(strvid, 16), Convert.ToUInt16(strpid, 16), verify,fwfilepath);
        }

        /// <summary>
        /// Returns the counter that the native side keeps for UpgradeFirmware; it takes no device
        /// arguments.
        /// </summary>
        public int GetCXFWupdateProgress()
        {
            return GetCXFWProgress();
        }

        /// <summary>
        /// Calls SetCXFWProgress with no arguments, so the native side decides the value the CX
        /// progress counter is set to.
        /// </summary>
        public void ResetCXFWProgress()
        {
            SetCXFWProgress();
        }
    }

  
}
