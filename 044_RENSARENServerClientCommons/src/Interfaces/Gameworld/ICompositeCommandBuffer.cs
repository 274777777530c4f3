namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Provides the ability to compose multiple buffers into one.
    /// </summary>
    public interface ICompositeCommandBuffer : ICommandBuffer
    {
        /// <summary>
        /// Adds a command buffer to this object.
        /// </summary>
        /// <param name="commandBuffer">The command buffer that is being added.</param>
        void AddCommandBuffer( ICommandBuffer commandBuffer );
    }
}
