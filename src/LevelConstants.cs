public static class LevelConstants
{
    // One objective a level, read at levelNo - 1.
    public static string[] levelObjective =
    {
        "Change the tyres of the customer's car, then drive it.",
        "Change the rims of the customer's car, then drive it.",
        "Paint the rims of the customer's car.",
        "Repair the punctured tyre.",
        "Fill the tyre with air.",
        "New tyres for a second car: change them, then take it for a drive.",
        "New rims for a second car: change them, then take it for a drive.",
        "The second car's rims need a new colour: paint them.",
        "Another tyre is punctured: repair it.",
        "Another tyre is flat: fill it with air."
    };

    // The price of items 0 to 4; tyres, rims and rim colours share it. Item 0 is owned from the start.
    public static int[] tyreamounts = { 0, 500, 1000, 1500, 2000 };
}
