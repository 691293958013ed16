namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// Account type ids stored in SecurityConfig.TypeId, as BridgeSecurityService reads them back:
    /// 1 a plain user, 2 a temporary (super user) password, 3 the administrator.
    /// </summary>
    public enum AccountTypes
    {
        User = 1,
        SuperUser = 2,
        Admin = 3
    }
}
