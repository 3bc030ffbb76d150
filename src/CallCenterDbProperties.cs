/*
 * Table prefix and schema of the call-centre tables.
 */
namespace Melteria.CallCenter;

public static class CallCenterDbProperties
{
    public static string DbTablePrefix { get; set; } = "";
    public static string DbSchema { get; set; }
}
