using System.Runtime.InteropServices;

namespace enupdate
{
    /// <summary>
    /// kernel32 console calls for Program. Main attaches to the parent console for its output and
    /// calls FreeConsole before the /?, /a and success returns.
    /// </summary>
    public class Win32
    {

        /// <summary>
        /// 呼び出したプロセスに、呼び出し側プロセスのコンソールを使用させます。
        /// </summary>
        /// <param name="dwProcessId">コンソールプロセスのプロセス ID。</param>
        /// <returns>
        /// <para>処理に成功すると、0 以外の値が返されます。</para>
        /// <para>処理に失敗すると、0 が返されます。</para>
        /// </returns>
        /// <remarks>
        /// <para>アタッチ先のコンソールプロセスのプロセス ID を指定します。</para>
        /// <para>自分自身のプロセスにはアタッチできません。</para>
        /// <para>値に ATTACH_PARENT_PROCESS を指定した場合は、親プロセスにアタッチします。</para>
        /// </remarks>
        [DllImport("kernel32.dll")]
        public static extern bool AttachConsole(uint dwProcessId);


        /// <summary>
        /// 呼び出し側プロセスから現在アタッチしているコンソールを切り離します。
        /// </summary>
        /// <returns>
        /// <para>処理に成功すると、0 以外の値が返されます。</para>
        /// <para>処理に失敗すると、0 が返されます。</para>
        /// </returns>
        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();
    }
}
