namespace AT.HRMS.AssetsManagement.AssetsTypes
{
    /// <summary>
    /// Input for creating or renaming an asset type.
    /// </summary>
    public class CreateUpdateAssetsTypeDto
    {
        public string Name { get; set; } = string.Empty;
    }
}
