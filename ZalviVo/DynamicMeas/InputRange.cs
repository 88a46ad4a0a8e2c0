namespace ZalviVo.DynamicMeas
{
    /// <summary>入力レンジ</summary>
    public enum InputRange : uint
    {
        /// <summary>250με</summary>
        [StringValue("250")]
        R250 = (1u << 0),

        /// <summary>600με</summary>
        [StringValue("600")]
        R600 = (1u << 1),

        /// <summary>1000με</summary>
        [StringValue("1000")]
        R1000 = (1u << 2),

        /// <summary>1300με</summary>
        [StringValue("1300")]
        R1300 = (1u << 3),

        /// <summary>2000με</summary>
        [StringValue("2000")]
        R2000 = (1u << 4),

        /// <summary>2500με</summary>
        [StringValue("2500")]
        R2500 = (1u << 5),

        /// <summary>5000με</summary>
        [StringValue("5000")]
        R5000 = (1u << 6),

        /// <summary>10000με</summary>
        [StringValue("10000")]
        R10000 = (1u << 7),

        /// <summary>20000με</summary>
        [StringValue("20000")]
        R20000 = (1u << 8),

        /// <summary>52000με</summary>
        [StringValue("52000")]
        R52000 = (1u << 9),

        /// <summary>50με</summary>
        [StringValue("50")]
        R50 = (1u << 10),

        /// <summary>200με</summary>
        [StringValue("200")]
        R200 = (1u << 11)
    }
}
