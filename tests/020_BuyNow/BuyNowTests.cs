/*
 * Tests BuyNow.BuyNow's lookup of the purchase link in the registry, and OpenURL's handing of that
 * link to the shell. Each test uses a product name with a GUID suffix, so its keys cannot clash
 * with real or leftover ones, and deletes those keys in finally. The first test adds the link at
 * the old product's key, then the user's reseller key, then the machine's reseller key. Each newer
 * key must take precedence. The second test expects a Win32Exception from the shell.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class BuyNowTests
    {
        // Where the reseller (HKLM, then HKCU) and the older product (HKCU) keep the buy link.
        static string ResellerKey(string product) => @"Software\Digital River\SoftwarePassport\ZenmeNex Inc.\" + product + @"\0";
        static string OldProductKey(string oldProduct) => @"Software\ZenmeNex\" + oldProduct;

        static void SetUrl(RegistryKey root, string path, string url)
        {
            // CreateSubKey opens the key, creating it if needed, and the using block releases the
            // handle once BuyURL is written.
            using (RegistryKey key = root.CreateSubKey(path))
                key.SetValue("BuyURL", url);
        }

        [Fact]
        public void BuyUrlComesFromTheMachinesResellerKeyThenTheUsersThenTheOldProducts()
        {
            string product = "BuyNowTest" + Guid.NewGuid().ToString("N"), oldProduct = product + "Old";
            var buy = new BuyNow.BuyNow(product, oldProduct);
            try
            {
                // With no key set anywhere, the lookup returns an empty string rather than null.
                Assert.Equal("", buy.GetBuyURL());
                Assert.False(buy.OpenURL());        // no link anywhere: nothing is opened

                // The precedence is shown step by step: only the old key gives old.example, adding
                // the HKCU reseller key gives user.example, and adding the HKLM one gives
                // machine.example.
                SetUrl(Registry.CurrentUser, OldProductKey(oldProduct), "https://old.example/buy");
                Assert.Equal("https://old.example/buy", buy.GetBuyURL());
                SetUrl(Registry.CurrentUser, ResellerKey(product), "https://user.example/buy");
                Assert.Equal("https://user.example/buy", buy.GetBuyURL());
                SetUrl(Registry.LocalMachine, ResellerKey(product), "https://machine.example/buy");
                Assert.Equal("https://machine.example/buy", buy.GetBuyURL());
            }
            finally
            {
                // The whole product subtree is removed from both hives, and false avoids an error
                // when a key was never written.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Digital River\SoftwarePassport\ZenmeNex Inc.\" + product, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Digital River\SoftwarePassport\ZenmeNex Inc.\" + product, false);
                Registry.CurrentUser.DeleteSubKeyTree(OldProductKey(oldProduct), false);
            }
        }

        [Fact]
        public void BuyHandsTheRegistryLinkToTheShellWhichFailsHereForWantOfABrowser()
        {
            string product = "BuyNowTest" + Guid.NewGuid().ToString("N");
            // Product and old product share one name, and only the old-product key is set, which
            // is enough for OpenURL to find a link.
            var buy = new BuyNow.BuyNow(product, product);
            SetUrl(Registry.CurrentUser, OldProductKey(product), "https://shop.example/buy");
            try
            {
                // Mono finds no xdg-open/gnome-open/kfmclient here; the callers' error path shows this.
                Assert.Throws<Win32Exception>(() => buy.OpenURL());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(OldProductKey(product), false);
            }
        }
    }
}
