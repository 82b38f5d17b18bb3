/*
 * Shows the score as label text and pushes new highs to the exported HighScoreTracker.
 */
using Godot;

public partial class ScoreTracker : Label
{
    [Export]private HighScoreTracker highScoreTracker;
    private ulong score;

    public ulong Score
    {
        get => score;
        set
        {
            score = value;
            Text = "Score: " + Score;

            // This only raises the high score; a lower score leaves it untouched.
            if (score > highScoreTracker.HighScore)
            {
                highScoreTracker.HighScore = score;
            }
        }
    }

    public override void _Ready() {}
}
