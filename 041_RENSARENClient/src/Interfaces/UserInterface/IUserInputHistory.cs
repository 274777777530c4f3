namespace RENSAREN.Client.Interfaces.UserInterface
{
}
