/// <summary>
/// The steps of the first tutorial; TutorialManager picks the dialogue, mask and hand for each.
/// </summary>
public enum TutorialType
{
    Action,
    HireAction,
    InfoBtn,
    InfoArrowBtn,
    Achieve,
    AchieveClose,
    FinalTut,
    CoinCollect
}
