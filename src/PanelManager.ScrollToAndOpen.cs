/*
 * Binds a ScrollRect to a panel's entry and applies its remembered or reset vertical position.
 * Also queues a panel to open once no other panel is visible, checking once per frame.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class PanelManager : Singleton<PanelManager>
{
    public IEnumerator ScrollTo(Panel _panel, ScrollRect _scrollRect, bool _waitFrame = false, bool _resetToTop = true)
    {
        PanelContainer panelRoot = panelContainers.First(p => p.type == _panel);

        panelRoot.scrollRect = _scrollRect;
        if (_waitFrame)
            yield return null;
        if (_resetToTop)
            panelRoot.verticalNormalizedPosition = 1;
        _scrollRect.verticalNormalizedPosition = panelRoot.verticalNormalizedPosition;
    }

    private IEnumerator _OpenPanel(GameObject _side,
        string _extraMessage,
        Background _background,
        Panel _panel,
        bool _fade,
        Direction? _arrow,
        UnityAction<GameObject> _onOpen,
        UnityAction<GameObject> _onClose,
        UnityAction<GameObject> _leftButtonCallback,
        UnityAction _rightButtonCallback,
        UnityAction _centerButtonCallback,
        bool _anim,
        bool _sound,
        bool _fadeSound,
        bool _closeSound)
    {
        while (IsAnyPanelVisible())
            yield return null;

        // Arguments map by position into ShowPanel: _onOpen becomes setParametersInPanel, _onClose
        // becomes the refreshPanel callback, _leftButtonCallback becomes
        // refreshInformationInPanel, _rightButtonCallback becomes the animation's onClose and
        // _centerButtonCallback becomes onClosePanel; the last four flags land in
        // isRefreshPanelCommandUsed, close-by-container, canBeDiscouraged and hasAnalytics.
        ShowPanel(_side, _extraMessage, _background, _panel, _fade, _arrow, _onOpen, _onClose, _leftButtonCallback, _rightButtonCallback, _centerButtonCallback, _anim, _sound, _fadeSound, _closeSound);
    }
}
