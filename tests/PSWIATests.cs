/*
 * Tests cWIA device selection, where the static WiaClass.ScannerAttached decides whether a scanner
 * is found. Dispose sets it back to true so later tests see a scanner.
 */
using System;
using PSWIA;
using WIALib;
using Xunit;

public class PSWIATests : IDisposable
{
    public void Dispose() { WiaClass.ScannerAttached = true; }

    [Fact]
    public void SelectDeviceTakesTheScanner()
    {
        var wia = new cWIA();
        Assert.Equal("<no device selected>", wia.SelectedDeviceDesc);
        wia.SelectDevice();
        Assert.True(wia.IsDeviceSelected);
        Assert.Equal("Stand-in Scanner [Scanner]", wia.SelectedDeviceDesc);
    }

    [Fact]
    public void SelectDeviceWithNoDeviceReportsNoneDetected()
    {
        WiaClass.ScannerAttached = false;
        var wia = new cWIA();
        // With no device the call throws ErrorException, and nothing is marked as selected.
        var e = Assert.Throws<PSExc.ErrorException>(() => wia.SelectDevice());
        Assert.Equal("No Windows Image Aquisition (WIA) devices were detected", e.Message);
        Assert.False(wia.IsDeviceSelected);
    }
}
