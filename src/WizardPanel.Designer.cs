using System.Windows.Forms;
namespace AllaTra
{
}
