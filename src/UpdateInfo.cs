namespace CyleRex
{
    /// <summary>
    /// The product the updater is built for, read from UpdateInfo.xml beside the exe, and the
    /// versions read from the device.
    /// </summary>
    public class UpdateInfo
    {
        public string ProductName;
        public string CHSProductName;
        public string VID;
        public string PID;
        public string ROMVID;
        public string ROMPID;
        public string ActSTM32FWVer;
        public string STM32NewVer;
        public string SecondSTM32NewVer;
        public ushort TargetFWVer;
        public ushort ActFWVer;
        public ushort PageSize;
        public ushort DataPacketSize;
        public int RptType;
        public int FeatureRptLen;
        public int InputRptLen;
        public int OutputRptLen;
        public int STM32VerSame;
        public bool Update2Chip;
        public bool UpdateSTM32;
        public bool VerSame;
        // Milliseconds, for DeviceInterface.Delay.
        public float SendAndGetDelay;
        public float RetryDelay;
        public FWFileType FWType;
    }
}
