// The namespace that AppSession.cs and FrmYalwaJpSetting.Base.cs import; nothing stands in it yet.
namespace Obsalin.YalwaJp.Properties
{
}
