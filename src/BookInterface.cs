/*
 * Pages through a book shown as an interface, reading the previous, next and exit buttons each
 * frame. A button press hides the current page, moves the index and shows the new page. The button
 * visibility is updated so previous is hidden on the first page and exit replaces next on the
 * last. Closing hands movement back to the player, closes the text field and destroys the
 * interface.
 */
using UnityEngine;

public class BookInterface : InterfaceObject
{
    [SerializeField] private GameObject[] pages;
    [SerializeField] private Button nextPage;
    [SerializeField] private Button previousPage;
    [SerializeField] private Button exitButton;


    /// <summary>
    /// Index of the shown page, kept between 0 and pages.Length - 1 by the guards on each branch.
    /// </summary>
    private int currentPage = 0;

    private void Update()
    {
        if (currentPage > 0 && previousPage.gotPressed())
        {

            pages[currentPage].SetActive(false);

            currentPage--;

            pages[currentPage].SetActive(true);

            if (currentPage == 0)
            {
                previousPage.gameObject.SetActive(false);
            }
            if (currentPage < pages.Length - 1)
            {
                exitButton.gameObject.SetActive(false);
                nextPage.gameObject.SetActive(true);
            }

        }
        if (currentPage < pages.Length - 1 && nextPage.gotPressed())
        {

            pages[currentPage].SetActive(false);

            currentPage++;

            pages[currentPage].SetActive(true);

            if (currentPage == pages.Length - 1)
            {
                nextPage.gameObject.SetActive(false);
                exitButton.gameObject.SetActive(true);
            }
            if (currentPage > 0)
            {
                previousPage.gameObject.SetActive(true);
            }
        }

        // Exit only counts on the last page, which is also the only page where the branches above
        // show the exit button.
        if (currentPage == pages.Length - 1 && exitButton.gotPressed())
        {
            CloseBook();
        }
    }

    private void CloseBook()
    {
        player.UnlockMovement();
        textfield.CloseText();
        Destroy(gameObject);
    }

}
