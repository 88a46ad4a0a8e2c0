using System;

namespace IxlaZo
{
    /// <summary>
    /// 計測済みステップ数(ActiveStep)変更のイベント引数
    /// </summary>
    public class ActiveStepChangedEventArgs : EventArgs
    {
    }
}
