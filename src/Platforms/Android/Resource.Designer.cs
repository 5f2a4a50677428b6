namespace GarlaRio;

public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
{

}
