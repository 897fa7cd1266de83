/*
 * Checks how the request type is read from the command line. Called with true it fills the master
 * type, with false the slave type. Without a usable value it returns false and leaves the ref
 * argument as it was.
 */
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Utils;

namespace QuariZo.Shared.Tests;

// J1b: the request type of the "certtype=" argument, read by App.BasicStartupAsync before the page is picked.
public class ArgumentToConfigParserTests
{
    [Fact]
    public void TryGetRequestTypeFromArgs_ReadsMasterAndSlaveOfTheLastCertType()
    {
        // Both certtype arguments are present. SC alone yields no slave type (see the next test),
        // so the expected S_TW must come from the later QD. The e-mail argument in between is
        // passed over.
        string[] args = ["QuariZo.exe", "certtype=SC", "z_em=a@b.c", "certtype=QD"];
        RequestTypes master = default, slave = default;

        Assert.True(ArgumentToConfigParser.TryGetRequestTypeFromArgs(args, ref master, true));
        Assert.True(ArgumentToConfigParser.TryGetRequestTypeFromArgs(args, ref slave, false));
        Assert.Equal(RequestTypes.Q_TW_CZ, master);
        Assert.Equal(RequestTypes.S_TW, slave);
    }

    [Fact]
    public void TryGetRequestTypeFromArgs_LeavesTheValueWithoutAKnownCertType()
    {
        RequestTypes master = RequestTypes.S_PE, slave = RequestTypes.S_PE;

        Assert.False(ArgumentToConfigParser.TryGetRequestTypeFromArgs(["QuariZo.exe", "certtype=XX"], ref master, true));
        Assert.False(ArgumentToConfigParser.TryGetRequestTypeFromArgs(["QuariZo.exe", "certtype=SC"], ref slave, false));
        Assert.Equal(RequestTypes.S_PE, master);
        Assert.Equal(RequestTypes.S_PE, slave);
    }
}
