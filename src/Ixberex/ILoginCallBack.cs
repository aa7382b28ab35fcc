/*
 * Declares three callbacks, each taking a string, for login success, cancellation and failure.
 */
namespace Ixberex
{
    public interface ILoginCallBack
    {
        void loginSuccess(string info);

        void loginCancel(string result);

        void loginFailed(string result);
    }
}
