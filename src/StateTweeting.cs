/*
 * Shows the tweeting screen as an application state. Begin shows the tweet view with the caller's
 * views, the game overlay, the waiting view and the pointer, and wires the back, tweet,
 * change-user and login buttons. The inputEnabled flag lets only one action run at a time, and the
 * Twitter callbacks turn it back on and refresh the view. In SAVE_BIRD mode, the bird is marked
 * saved either at once, when the posts already hold the saved-bird tweet, or after a successful
 * post.
 */
using RenvaTra.Applications;
using RenvaTra.MultiTouch;

public class StateTweeting : StateGUIBase
{
    private ApplicationState returnToState;
    private ViewTweeting viewTweeting;
    private System.Action onSuccessfullTweet;

    private string messageKey;
    private string pathToImage;
    private string[] posts;
    private ViewTweeting.Mode mode;
    private View[] requiredViews;

    private bool inputEnabled = true;

    public StateTweeting(RenvaTra.Applications.ApplicationState returnToState,
                         System.Action onSuccessfullTweet,
                         string[] posts,
                         ViewTweeting.Mode mode,
                         View[] requiredViews)
    {
        this.returnToState = returnToState;
        this.onSuccessfullTweet = onSuccessfullTweet;
        this.posts = posts;
        this.mode = mode;
        this.requiredViews = requiredViews;
    }

    public override void Begin()
    {
        base.Begin();

        inputEnabled = true;

        viewTweeting = moduleGUI.viewManager.GetView<ViewTweeting>();

        // If the saved-bird tweet is among the posts, the view is set up in LEVEL mode instead.
        if (mode == ViewTweeting.Mode.SAVE_BIRD)
        {
            System.Collections.Generic.List<string> messageList = new System.Collections.Generic.List<string>(posts);

            if (messageList.Contains(viewTweeting.KeyToString(viewTweeting.savedBirdTweetKey)))
            {
                session.savedTweetBird = true;
                session.SaveTweetData();
                mode = ViewTweeting.Mode.LEVEL;
            }
        }

        viewTweeting.Setup(session.sheTwitter.IsLoggedIn, posts, mode);

        viewTweeting.buttonBack.onReleaseInside = OnCancel;
        viewTweeting.buttonTweet.onReleaseInside = OnPost;
        viewTweeting.buttonChangeUser.onReleaseInside = OnChangeUser;
        viewTweeting.buttonLogin.onReleaseInside = OnLogin;

        // The caller's views come first. The tweet, overlay and waiting views are appended only if
        // missing, while the pointer is appended without a check.
        System.Collections.Generic.List<View> requiredViewsList = new System.Collections.Generic.List<View>(requiredViews);

        if(!requiredViewsList.Contains(viewTweeting))
        {
            requiredViewsList.Add(viewTweeting);
        }

        ViewOverlayOverGame viewOverlay = moduleGUI.viewManager.GetView<ViewOverlayOverGame>();

        if (!requiredViewsList.Contains(viewOverlay))
        {
            requiredViewsList.Add(viewOverlay);
        }

        ViewWaitingForTwitter viewWaitingForTwitter = moduleGUI.viewManager.GetView<ViewWaitingForTwitter>();

        if (!requiredViewsList.Contains(viewWaitingForTwitter))
        {
            requiredViewsList.Add(viewWaitingForTwitter);
        }

        requiredViewsList.Add(moduleGUI.viewManager.GetView<ViewPointer>());

        moduleGUI.viewManager.SetShowingViews(requiredViewsList.ToArray());
    }

    public override void Update()
    {
        base.Update();
    }

    private void OnCancel(FingerSession finger)
    {
        if (!inputEnabled)
        {
            return;
        }

        inputEnabled = false;

        viewTweeting.TransitionOut(() => ChangeState(returnToState));
    }

    private void OnPost(FingerSession finger)
    {
        if (!inputEnabled)
        {
            return;
        }

        inputEnabled = false;

        // In the editor, posting is skipped and treated as a success.
        if (UnityEngine.Application.isEditor)
        {
            OnSuccessfullTweet(null);
            return;
        }

        // The failure callback turns input back on and rebuilds the view from the current login
        // state.
        session.sheTwitter.Post(viewTweeting.currentTweet, OnSuccessfullTweet, delegate
        {
            inputEnabled = true;
            viewTweeting.Setup(session.sheTwitter.IsLoggedIn, posts, mode);
        }
            );
    }

    private void OnSuccessfullTweet(object obj)
    {
        // The caller's callback runs on each success. Input is re-enabled, but the state itself
        // does not change.
        inputEnabled = true;

        if (onSuccessfullTweet != null)
        {
            onSuccessfullTweet();
        }

        if (mode == ViewTweeting.Mode.SAVE_BIRD)
        {
            session.savedTweetBird = true;
            session.SaveTweetData();
        }
    }

    private void OnChangeUser(FingerSession finger)
    {
        if (!inputEnabled)
        {
            return;
        }

        // Logs out, then reuses OnLogin, which checks inputEnabled again and locks input until
        // login succeeds or fails.
        session.sheTwitter.Logout();
        OnLogin(null);
    }

    private void OnLogin(FingerSession finger)
    {
        if (!inputEnabled)
        {
            return;
        }

        inputEnabled = false;

        // Both login outcomes do the same thing: unlock input and rebuild the view from the
        // current login state.
        session.sheTwitter.Login(delegate
        {
            inputEnabled = true;
            viewTweeting.Setup(session.sheTwitter.IsLoggedIn, posts, mode);
        }, delegate
        {
            inputEnabled = true;
            viewTweeting.Setup(session.sheTwitter.IsLoggedIn, posts, mode);
        });
    }
}
