/*
 * Lists card readers as tree roots, with their tokens as children, and rebuilds the tree whenever
 * Tokens is assigned. A reader node's Tag holds its token count, and a token node's Tag holds the
 * Token itself, which SelectedToken reads back. The checkbox filter and the refresh button both
 * rework the tree through these tags or through the Tokens setter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrilaDex.EDK.Crypto.UI {
  public partial class TokensControl : UserControl {
    public event EventHandler NodeSelectionChanged;
    public event RefreshTokensHandler RefreshTokens;

    public Dictionary<String, Token[]> Tokens {
      get { return tokens; }
      set {
        if (value == null) {
          treeView1.Nodes.Clear();
          tokens = null;
          return;
        }
        tokens = value;
        treeView1.Nodes.Clear();
        foreach (KeyValuePair<string, Token[]> item in tokens) {
          // While filtering, a reader is shown only if its array holds at least one token, so
          // readers with null or empty arrays are skipped.
          if ((!checkOnlyTokenPresent.Checked) || ((item.Value != null) && (item.Value.Length > 0))) {
            TreeNode n = treeView1.Nodes.Add(item.Key);
            n.Tag = 0; // wskazuje ile jest tokenów w czytniku
            // A null array leaves the reader node with no children, not expanded, and with a count
            // of 0.
            if (item.Value == null) continue;
            if (item.Value.Length > 0) {
              foreach (Token token in item.Value) {
                TreeNode tn = new TreeNode(token.Info.Label);
                tn.Tag = token;
                n.Nodes.Add(tn);
                n.Tag = (((int)n.Tag) + 1);
              }
            } else {
              // The placeholder child's Tag is null, so selecting it makes SelectedToken return
              // null.
              n.Nodes.Add(new TreeNode(CryptokiRes.TokenNotPresent));
            }
            n.ExpandAll();
          }
        }
      }
    }

    private Dictionary<string, Token[]> tokens;

    public Token SelectedToken {
      get {
        if ((treeView1.SelectedNode != null) && (treeView1.SelectedNode.Tag is Token)) return treeView1.SelectedNode.Tag as Token;
        return null;
      }
    }

    public TokensControl() {
      InitializeComponent();
    }

    public TokensControl(Dictionary<String, Token[]> tokens)
      : this() {
      Tokens = tokens;
    }

    private void checkOnlyTokenPresent_CheckedChanged(object sender, EventArgs e) {
      if (checkOnlyTokenPresent.Checked) {
        // Walks backwards so removing a node doesn't shift the indexes still to visit; a count of
        // 0 covers readers with both null and empty arrays.
        for (int i = treeView1.Nodes.Count - 1; i >= 0; i--) {
          TreeNode n = treeView1.Nodes[i];
          if (((int)n.Tag) == 0) n.Remove();
        }
      } else {
        // Removed nodes can't be brought back, so the whole tree is rebuilt from the stored
        // dictionary.
        Tokens = tokens;
      }
    }

    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
      if (NodeSelectionChanged != null) NodeSelectionChanged(this, EventArgs.Empty);
    }

    private void btnRefresh_Click(object sender, EventArgs e) {
      if (RefreshTokens != null) {
        Dictionary<string, Token[]> tokens = null;
        // The subscriber fills the dictionary, with the parent form as owner for any window it
        // shows; a null result clears the tree.
        RefreshTokens(this, out tokens, this.ParentForm);
        Tokens = tokens;
      }
    }

  }
  public delegate void ItemSelectionChangedHandler(object sender, int selectedCount);
  public delegate void RefreshTokensHandler(object sender, out Dictionary<string, Token[]> tokens, IWin32Window owner);
}
