namespace Fenvivan
{
}
