namespace RTGUIBase
{
}
