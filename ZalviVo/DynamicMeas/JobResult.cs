namespace ZalviVo.DynamicMeas
{
    /// <summary>ジョブの結果</summary>
    public enum JobResult
    {
        /// <summary>継続</summary>
        Continue,

        /// <summary>破棄</summary>
        Destroy
    }
}
