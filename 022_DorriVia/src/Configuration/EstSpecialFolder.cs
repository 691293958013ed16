/*
 * Names three folder scopes; an unset value is 0, which is CurrentUserApplicationData.
 */
namespace DorriVia.Configuration
{
    public enum EstSpecialFolder
    {
        CurrentUserApplicationData,
        CommonApplicationData,
        AllUsers
    }
}
