/*
 * Shared declarations: a three-level fetch policy and a keyboard show/hide listener.
 */
namespace CloudStorage_Android
{
    public enum FetchType
    {
        NeverFetch,
        FetchIfNeed,
        FetchAllways
    }

    public interface IOnKeyboardHideListener { 
        void OnKeyboardShown();
        void OnKeyboardHidden();
    };


}
