// Stand-in for AspNetCore.Reporting, the RDLC renderer (not served): see README.md.
namespace AspNetCore.Reporting
{
    public enum RenderType
    {
        Pdf,
        Excel,
        ExcelOpenXml
    }
}
