// The namespace that AppSession.cs and FrmYalwaJpSetting.2.cs import; nothing stands in it yet.
namespace Obsalin.YalwaJp.Properties
{
}
