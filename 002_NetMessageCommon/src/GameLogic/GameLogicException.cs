/*
 * Exception for game-logic errors, created with or without a message.
 */
using System;

namespace GameLogic
{
    public class GameLogicException:Exception
    {
        public GameLogicException()
        {
        }
        
        public GameLogicException(string message): base(message)
        {
        }
    }
}
