namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class EventTrigger
    {

    }
}
