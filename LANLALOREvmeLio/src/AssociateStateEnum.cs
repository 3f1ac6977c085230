namespace LANLALOR.EvmeLio
{
    /// <summary>
    /// ファイルの関連付け状態を表します
    /// </summary>
    public enum AssociateStateEnum
    {
        /// <summary>
        /// 関連付けされている状態
        /// </summary>
        Associated,
        /// <summary>
        /// 他アプリケーションで関連付けされている状態
        /// </summary>
        NotAssociated,
        /// <summary>
        /// 存在しなかった状態
        /// </summary>
        NotExists
    }
}
