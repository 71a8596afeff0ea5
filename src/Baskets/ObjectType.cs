/*
 * Enumerates the item kinds as an enum whose integer values count up from None at 0.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace LanroTra.Baskets
{
    public enum ObjectType
    {
        /// <summary>
        /// None is 0, so a field of this type that is never set reads as None.
        /// </summary>
        None,
        /// <summary>
        /// Values follow declaration order, so BigSoda is 1 and BoxDrink is 2. Inserting or
        /// reordering members renumbers every later one, which shifts any value stored as an
        /// integer.
        /// </summary>
        BigSoda,
        BoxDrink,
        CocoCream,
        EnergyDrink,
        Food,
        Gum,
        IceCream,
        Mars,
        Meat,
        NutCream,
        Pringles,
        StrawberryYoghurt,
        Twix,
        Oreo,
        Cereal2,
        Tropicana,
        Eggs6,
        Banana,
        Peach,
        GreenApple,
        RedApple,
        Orange,
        Grape,
        Kitkat,
        BenNJer,
        Cereal1,
        ChickenStick,
        Raspberry,
        Fish,
        MnM,
        Souce,
        Muffin,
        BlueBerry,
        Pie,
        Burger,
        HotDog,
        Waffle,
        Donut,
        Sushi,
        Taco,
        Sandwich,
        Strawberry,
        Avocado,
        Churros,
        Coffe,
        Cookie,
        Fries,
        Lobster,
        MacNCheese,
        Noodle,
        Pineapple,
        Pizza,
        CoinStack,
        Gold,
        MoneyRoll,
        MoneyStack,
        Viewer,
        Box6,
    }
}
