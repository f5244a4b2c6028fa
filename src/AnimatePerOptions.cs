/// <summary>
/// Choices for animating text by letter, word or line.
/// </summary>
public enum AnimatePerOptions {
    LETTER,
    WORD, 
    LINE
}
