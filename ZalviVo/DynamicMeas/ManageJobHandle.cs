using System;

namespace ZalviVo.DynamicMeas
{
    /// <summary>ジョブ起動の通知</summary>
    public delegate void ManageJobHandle(Type job, object obj);
}
