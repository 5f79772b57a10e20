/// <summary>
/// Indexes into ButtonsSetUpController.InteractionSockets; 3 is the AV socket.
/// </summary>
public enum ControlSocket { AVInteraction = 3 }
