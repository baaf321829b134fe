namespace EvreRex
{
    // 通话状态
    public enum State
    {
        /// <summary>
        /// Declaration order sets the numeric values, from 0 for Free_State; reordering changes
        /// them.
        /// </summary>
        Free_State,         //空闲
        Calling_State,      //呼叫中
        Called_State,       //被呼叫
        Call_State,         //通话中
        Connect_State,      //连接中
        HangUp_State        //挂断中
    }

    // 挂断原因
    public enum HangUp_Type
    {
        Re_dui_fang,        //对方挂断
        Re_loac_fang,       //本方挂断
        Re_hujiao_timeout,  //呼叫超时
        Re_beijiao_timeout, //被呼叫超时
        Re_lianjie,         //正在连接
        Re_lianjie_timeout, //连接超时
        Re_busy             //对方忙
    }
}
