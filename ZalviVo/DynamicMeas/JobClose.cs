namespace ZalviVo.DynamicMeas
{
    /// <summary>
    /// End job
    /// </summary>
    public class JobClose
    {
        /// <summary>
        /// Constructor of End job
        /// </summary>
        public JobClose()
        {   //None
        }
    }
}
