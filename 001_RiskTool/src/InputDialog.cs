namespace RiskTool
{
    using System;
    using System.Windows.Forms;

    public class InputDialog : Form
    {
        public InputDialog() { throw new NotImplementedException("issue 7: InputDialog"); }
    }

    public class RiskForm1 : Form
    {
        public RiskForm1() { throw new NotImplementedException("issue 7: RiskForm1"); }
    }

    public class ZGraph1 : Form
    {
        public ZGraph1() { throw new NotImplementedException("issue 7: ZGraph1"); }
    }
}
