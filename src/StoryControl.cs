/*
 * Shows a fixed list of story lines one at a time in a UI Text with a typewriter effect.
 * SetNextLine loads a line and starts its timer, and Update reveals characters in proportion to
 * the time elapsed. A click while a line is still typing shows it in full. A click after the line
 * is complete moves to the next line, until the list runs out. Every line is shown as literal
 * text, including those that start with a hyphen or tabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryControl : MonoBehaviour
{
      string[] charaname;
 
      /// <summary>
      /// Index of the next line SetNextLine will load, not of the line on screen.
      /// </summary>
      private int currentLine = 0;
      private float timeUntilDisplay = 0;
      /// <summary>
      /// Time.time when the current line began; Start replaces this starting value through
      /// SetNextLine.
      /// </summary>
      private float timeElapsed = 1.0f;
      /// <summary>
      /// -1 forces a redraw for each new line, even when the count is 0, as it is for the empty
      /// line.
      /// </summary>
      private int lastUpdateCharacter = -1;
 
      [SerializeField]
      private Text uiStory;
      string[] story=
      {
            "チュンチュン・・・・\nチュンチュン・・・・",
            "「ん・・・・・」",
            "「どこだろうここは・・・」",
            "目を開けると大きな木が見えた",
            "どうやら森のようだ、小鳥のさえずりも聞こえる",

            "？？「あら、目が覚めました？」",

            "声がするほうを向くと、そこにはかわいい見た目の女の子が座っていた",
            "「あの・・・ここは？」",
            "「ここは妖精界のなかのトゥジュールという国よ。私はこの国の女王のアニータ。私があなたを連れてきたのよ。」",
            "「よう・・せい・・かい・・？」",
            "妖精界とはいったいなんだろうか。",
            "そもそも私はどこから来たんだろう？",
            "「そう、妖精界よ。実は今私の国がすこーし面倒なことになっているのよ。だから、あなたに解決してもらおうと思って」ニコッ",
            "「わたし（ぼく）に・・・？」",
            "「そうよ、あなたはほかの人間と違って”持っている”から。こちらへいらっしゃいな」",
            "「は、はい・・・」",
            "\t言われるがままに手を引かれどこかへ連れて行かれる",
            "\t持っている？私が？何を？",
            "「このあたりでいいかしら」",
            "\t森の中の少し開けた場所へでた",
            "「この中から３枚、選んでくれるかしら」",
            "\t女王と名乗る彼女の指差す先にはカードが６枚浮いている",
            "「は、はい・・・」",
            "\t言われるがまま私はカードを選び始めた",
            "\t\t\t↓カード選択へ",
            "\t\t\t↓",

            "-story_girl_01",
            "「選んだかしら？」",
            "「選びました。」",
            "「では、私とバトルよ！」",
            "「え…？」",
            "",
            "\t\t\t↓バトルチュートリアルへ",
            "\t\t\t↓",
            "-story_girl_02",
            "「だいたいわかったかしら？」",
            "「な…なんとか…」",
            "「今、あなたに選んでもらったカードとともに敵の本拠地へ行ってほしいの。」",
            "「え…私一人でですか…」",
            "「ほとんどの国民はこの事態を知らないのよ。平穏を守るために私は城へ残らなければいけないわ。道筋は、そのカードが教えてくれるわ。心配しなくていいわよ。」",
            "「カードが…？」",
            "「そう、これはただのカードじゃないんだから！妖精が宿っている特別なカードなのよ！」",
            "「特別…？」",
            "その時、カードが光り始めた"
      };
      private string currentText = string.Empty;

      [SerializeField, Range(0.001f, 0.3f)]
      private float intervalForCharacterDisplay = 0.05f;
      
      // Use this for initialization
      void Start ()
      {
            SetNextLine ();
      }

      public bool IsCompleteDisplayText
      {
            // After a skip, timeUntilDisplay is 0, so this turns true as soon as Time.time passes
            // the line's start time.
            get { return Time.time > timeElapsed + timeUntilDisplay; }
      }
      // Update is called once per frame
      void Update ()
      {

            if (IsCompleteDisplayText)
            {
                  // Completion is checked before the skip branch, so the click that finishes a
                  // line early cannot also advance it. After the last line, clicks do nothing.
                  if (currentLine < story.Length&&Input.GetMouseButtonDown(0))
                  {
                        SetNextLine();
                  }
            }
            else
            {
                  if(Input.GetMouseButtonDown(0))
                  {
                        // A zero duration makes the ratio below 1, so the whole line shows at
                        // once.
                        timeUntilDisplay = 0;
                  }
            }

            // Example: a 20-character line at 0.05 s per character takes 1.0 s, so 10 characters
            // show after 0.5 s. An empty line has a zero duration from its first frame.
            int DisplayCharacterCount = (int)((timeUntilDisplay > 0 ? Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) : 1) * currentText.Length);
            if (DisplayCharacterCount != lastUpdateCharacter)
            {
                  uiStory.text = currentText.Substring(0, DisplayCharacterCount);
                  lastUpdateCharacter = DisplayCharacterCount;
            }
      }

      void SetNextLine()
      {
            // Start calls this once, and Update calls it only while currentLine is below
            // story.Length, so the index stays in range.
            currentText = story[currentLine];
            
            currentLine++;
            // Example: a 30-character line at the default 0.05 s per character takes 1.5 s to type
            // out.
            timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
            timeElapsed = Time.time;
            lastUpdateCharacter = -1;
      }
}
