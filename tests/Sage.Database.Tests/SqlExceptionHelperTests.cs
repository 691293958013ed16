/*
 * Checks IsAnyPermissionError against SQL Server error numbers, two expected to count as
 * permission errors and two not.
 */
using Sage.Database.SqlClient;
using Xunit;

public class SqlExceptionHelperTests
{
    [Theory]
    [InlineData(229, true)]
    [InlineData(916, true)]
    [InlineData(15151, false)]
    [InlineData(2601, false)]
    public void PermissionErrorsAreRecognisedByNumber(int number, bool permission)
    {
        Assert.Equal(permission, SqlExceptionHelper.IsAnyPermissionError(number));
    }
}
