using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	private const string Row = "Canvas/contentsPanel/scrollView/itemsPanel/item";
	private const string Detail = "Canvas/windowDetail/item/";

	[Fact]
	public void RankingsListTheServersOrderForEachType()
	{
		Hearts("someone", "42,7,105", "5,3,1");
		Do("touch", "press BtnRank");
		Assert.Equal("1st", TextOf(Row + "42/rankNum(Clone)/Text"));
		Assert.Equal("5", TextOf(Row + "42/rankTotalHeart(Clone)/txtRankTotalHeart"));
		Assert.Equal("2nd", TextOf(Row + "7/rankNum(Clone)/Text"));
		Assert.Equal("3rd", TextOf(Row + "105/rankNum(Clone)/Text"));
		Assert.Equal("totalSelected", SpriteOf("Canvas/UItop/panelBtnsRankType/btnRankTotal"));
		foreach (string type in new[] { "monthly", "weekly", "daily" })
		{
			Do("press BtnRankType " + type);
			Assert.Equal(type, Variables.PresentRankType());
			Assert.Equal("1st", TextOf(Row + "42/rankNum(Clone)/Text"));
		}
		Assert.Equal("dailySelected", SpriteOf("Canvas/UItop/panelBtnsRankType/btnRankDaily"));
		Assert.Equal("totalNormal", SpriteOf("Canvas/UItop/panelBtnsRankType/btnRankTotal"));
		Assert.Equal(1f, GameObject.Find("Canvas/UItop/panelBtnsRankType/btnRankDaily/txtDaily").GetComponent<UnityEngine.UI.Text>().color.r);
	}

	[Fact]
	public void RankLabelsPastThirdEndInTh()
	{
		Do("touch", "press BtnRank");
		Assert.Equal("4th", TextOf(Row + "5/rankNum(Clone)/Text"));
		Assert.Equal("20th", TextOf(Row + "120/rankNum(Clone)/Text"));
		Do("press BtnViewDetails 5");
		Assert.Equal("4th", TextOf(Detail + "txtRanking"));
	}

	[Fact]
	public void ALoadedRankTypeIsDrawnFromTheCache()
	{
		Hearts("someone", "42", "5");
		Do("touch", "press BtnRank");
		server.Stop();
		Do("press ItemDestroy totally");
		Assert.Equal("1st", TextOf(Row + "42/rankNum(Clone)/Text"));
		Assert.Equal("5", TextOf(Row + "42/rankTotalHeart(Clone)/txtRankTotalHeart"));
	}

	[Fact]
	public void MyHeartsAreUploadedAndCountedInTheRankings()
	{
		Hearts(SystemInfo.deviceUniqueIdentifier, "1", "9");
		Do("touch", "press BtnRank");
		Assert.Equal("9", TextOf(Row + "1/rankTotalHeart(Clone)/txtRankTotalHeart"));

		Do("press BtnHot", "press BtnViewDetails 42", "press BtnAddStar", "press BtnAddStar", "press BtnFavorite", "press BtnRank");
		Do("press BtnRankType monthly");
		Assert.Equal("1st", TextOf(Row + "42/rankNum(Clone)/Text"));
		Assert.Equal("2", TextOf(Row + "42/rankTotalHeart(Clone)/txtRankTotalHeart"));
		Assert.Equal("0", TextOf(Row + "1/rankTotalHeart(Clone)/txtRankTotalHeart"));
	}

	[Fact]
	public void TheUploadListsMyNonZeroHeartsInContentOrder()
	{
		Do("touch", "press BtnViewDetails 105", "press BtnAddStar", "press BtnViewDetails 42", "press BtnAddStar", "press BtnAddStar");
		Assert.Equal(url + "putrecords.php?user=" + SystemInfo.deviceUniqueIdentifier + "&count=2&pic=42,105&heart=2,1",
			Script<userData>().SetRequestString());
	}

	[Fact]
	public void TheCategoryPickerListsEighteenCategoriesAndAChoiceShowsItsItems()
	{
		Do("touch", "press BtnCategory");
		Assert.Equal("Posters", TextOf("Canvas/windowCategory/btnCategory1/Text"));
		Assert.Equal("Toys", TextOf("Canvas/windowCategory/btnCategory18/Text"));
		Do("press ChangeCategory 1");
		Assert.False(Active("Canvas/windowCategory"));
		Assert.Equal("Midnight Jazz Night ( by Mira Solden )", TextOf(Row + "1/txtTitle"));
		Assert.Equal("Summer Film Fest ( by Clara Undine )", TextOf(Row + "105/txtTitle"));
		Assert.Equal(2, GameObject.FindWithTag("itemsPanel").transform.Children.Count);

		Do("press BtnCategory");
		Assert.True(Active("Canvas/windowCategory"));
		Do("press BtnCategory", "escape");
		Assert.True(Active("Canvas/windowCategory"));
	}

	[Fact]
	public void RowButtonsGiveAndTakeBackHeartsInAList()
	{
		Do("touch", "press BtnCategory", "press ChangeCategory 2", "tap star2", "tap star2");
		Assert.Equal("2", TextOf(Row + "2/textHeartCount"));
		Assert.Equal(1, Variables.MyLeftHeartCount());
		Do("tap back2");
		Assert.Equal("", TextOf(Row + "2/textHeartCount"));
		Assert.Equal(2, Variables.MyLeftHeartCount());
		Do("tap view2");
		Assert.Equal("Little Fox Mark", TextOf(Detail + "txtTitle"));
	}

	[Fact]
	public void FavouritesListOnlyItemsIHaveHearted()
	{
		Do("touch", "press BtnFavorite");
		Assert.Equal("You have not given a heart to any design yet.", TextOf("Canvas/popup2/noticeMessage"));

		Do("escape", "touch", "press BtnViewDetails 42", "press BtnAddStar", "press BtnViewDetails 7", "press BtnAddStar", "press BtnFavorite");
		Assert.Equal(2, GameObject.FindWithTag("itemsPanel").transform.Children.Count);
		Assert.Equal("Forest Whispers ( by Yuna Corvel )", TextOf(Row + "7/txtTitle"));
		Assert.Equal("Wave Tiles ( by Elsa Norrow )", TextOf(Row + "42/txtTitle"));
	}
}

public class KoreanTests : GameTest
{
	public KoreanTests() : base("ko-KR")
	{
	}

	[Fact]
	public void AKoreanSystemGetsKoreanTextsAndContents()
	{
		Assert.Equal("디자인 갤러리", TextOf("Canvas/subtitle"));
		Assert.Equal("Korean", PlayerPrefs.GetString("language"));
		Do("touch");
		Assert.Equal("contentsStringsKorean", Variables.GetXmlFilePath());
		Assert.Equal("물결 타일 ( by 엘사 노로우 )", TextOf("Canvas/windowHot/hotItemsPanel/item42/txtTitle"));
	}
}

public class OtherLanguageTests : GameTest
{
	public OtherLanguageTests() : base("fr-FR")
	{
	}

	[Fact]
	public void AnotherSystemLanguageFallsBackToEnglish()
	{
		Assert.Equal("Design gallery", TextOf("Canvas/subtitle"));
		Assert.Equal("Unknown", PlayerPrefs.GetString("language"));
		Do("touch");
		Assert.Equal("Wave Tiles ( by Elsa Norrow )", TextOf("Canvas/windowHot/hotItemsPanel/item42/txtTitle"));
	}
}
