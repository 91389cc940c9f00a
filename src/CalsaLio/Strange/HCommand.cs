/*
 * The common base for the project's StrangeIoC commands.
 */
using strange.extensions.command.impl;

namespace CalsaLio.Strange
{
    public abstract class HCommand : Command
    {
    }
}
