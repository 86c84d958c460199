/// <summary>
/// Name strings that file loader modules use as their registry keys.
/// </summary>
public class FileLoaderModuleName 
{
	public static string HttpFileLoaderModule = "HttpFileLoaderModule";

	public static string LocalFileLoaderModule = "LocalFileLoaderModule"; 
}
