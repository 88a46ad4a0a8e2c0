namespace ZalviVo
{
    /// <summary>通信インターフェースの種類</summary>
    public enum InterfaceType : short
    {
        /// <summary>LAN (TCP/IP)</summary>
        [StringValue("LAN")]
        LAN = 1,

        /// <summary>USB</summary>
        [StringValue("USB")]
        USB = 2,

        /// <summary>シリアル (RS-232C)</summary>
        [StringValue("RS-232C")]
        RS232C = 4
    }
}
