/// <summary>
/// Animates a loading label by appending zero to three dots every 0.1 seconds of accumulated time,
/// and on start shows a random tip from the shared tips table, with literal \n sequences turned
/// into line breaks.
/// </summary>
public
class SampleLoading : UnityEngine.MonoBehaviour {
    private UILabel LoadText;
    private string strLoad = "Now Loading";
    private int counter2;
    private float elapsedTime;

    // Use this for initialization
    private void Start() {
        LoadText = UnityEngine.GameObject.Find("Load_text")
                       .GetComponent<UILabel>();

        counter2 = 0;
        elapsedTime = 0.0f;

        if (Share.get().dataTableManager.tipsTable != null) {
            UILabel tips = this.transform.Find ("DialogTips/text").GetComponent<UILabel>();
            // Integer Random.Range excludes its maximum, so rnd runs from 1 to Length - 1.
            int rnd = UnityEngine.Random.Range(1,Share.get().dataTableManager.tipsTable.Length);
            tips.text = Share.get().dataTableManager.tipsTable [rnd].description.Replace("\\n", "\n");
        }
    }

    private void OnGUI() {
        elapsedTime += UnityEngine.Time.deltaTime;
        if (0.1f < elapsedTime) {
            LoadText.text = this.strLoad;
            for (int i = 0; i < this.counter2; i++) {
                LoadText.text = this.LoadText.text + ".";
            }

            // counter2 cycles 0, 1, 2, 3, then back to 0, giving up to three dots.
            this.counter2 = this.counter2 + 1;
            if (3 < counter2) {
                counter2 = 0;
            }

            this.elapsedTime = 0.0f;
        }
    }
}
