namespace GameStatus { }
