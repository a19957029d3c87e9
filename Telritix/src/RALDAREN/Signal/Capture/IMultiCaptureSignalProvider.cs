namespace RALDAREN.Signal.Capture
{
}
