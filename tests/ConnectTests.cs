/*
 * Starts each back end's Application in an isolated AppDomain whose base folder holds copies of
 * the two library assemblies and nothing else. It then checks the message that each constructor
 * fails with when no spreadsheet program can be reached.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ConnectTests
{
    // Starts the connector in a domain that holds only the two library assemblies, so no
    // stand-in of the spreadsheet program can be found.
    static Exception StartAlone(string typeName)
    {
        // A random temporary folder gives each call its own copies.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        foreach (var assembly in new[] { typeof(Lanrinix.ExcelConnector.Consts).Assembly, typeof(Lanrinix.DynamicLinker.DynamicLink).Assembly })
            File.Copy(assembly.Location, Path.Combine(folder, Path.GetFileName(assembly.Location)));
        var domain = AppDomain.CreateDomain("alone", null, new AppDomainSetup { ApplicationBase = folder });
        try
        {
            // CreateInstance wraps the constructor's exception in a TargetInvocationException; the
            // inner exception carries the connector's message.
            var thrown = Assert.Throws<TargetInvocationException>(() => domain.CreateInstance("LanrinixExcelConnector", typeName));
            return thrown.InnerException;
        }
        finally
        {
            AppDomain.Unload(domain);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void NotFoundWhereNoProgramCanBeReached()
    {
        Assert.Equal("Эксель не найден.", StartAlone("Lanrinix.ExcelConnector.MSO.Application").Message);
        Assert.Equal("Калькуляция не найдена.", StartAlone("Lanrinix.ExcelConnector.OO.Application").Message);
    }
}
