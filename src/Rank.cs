/// <summary>
/// Order runs from the lowest rank to the highest, so the numeric value can be compared as
/// seniority.
/// </summary>
public enum Rank //Ranks names
{
    Recruit, //Рядовой 
    SecondLieutenant, //Младший лейтенант
    FirstLieutenant, //Лейтенант 
    Captain, //Капитан
    Major, //Майор
    LieutenantColonel,//Подполковник
    Colonel, //Полковник 
    BrigadierGeneral, //Бригадный генерал
    MajorGeneral, //Генерал-майор
    LieutenantGeneral //Генерал-лейтенант
}
