using UnityEngine;
using UnityEngine.UI;

public class RankingEntryItem : MonoBehaviour
{
    [SerializeField] Text position;
    [SerializeField] new Text name;
    [SerializeField] Text score;

    public void SetValues(int position, string name, int score, Color color)
    {
        this.position.text = position.ToString();
        this.name.text = name;
        this.score.text = score.ToString();
        this.position.color = color;
        this.name.color = color;
        this.score.color = color;
    }
}
