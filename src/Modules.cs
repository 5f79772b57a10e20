public enum Modules { MainMenu, SubMenu, SpecialCase, Blank, Circle, CrossOff, DragAndDrop, ListenAndRead, Match, MultipleChoice, OralSummary, SampleAnswers, StoryKaraoke, SnakeSearch, Tick, Write}
