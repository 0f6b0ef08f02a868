using InvoiceApp.DataModel;
using System.Collections.Generic;
using Xunit;

namespace InvoiceApp.Tests
{
    public class DataModelTests
    {
        // "Alle auswählen" sets IsSelected on each row, and the row's check box binds to it.
        [Fact]
        public void SelectingAUserNotifiesTheBoundCheckBox()
        {
            UserModel user = new UserModel();
            List<string> changed = new List<string>();
            user.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            user.IsSelected = true;

            Assert.Equal(new[] { nameof(UserModel.IsSelected) }, changed);
        }
    }
}
