class GameServerProgram { static void Main() { } }
