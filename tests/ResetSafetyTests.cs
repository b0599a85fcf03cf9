using System;
using System.IO;
using System.Text.RegularExpressions;
using SafetyServices.Example;
using SafetyUtils;
using Xunit;

namespace SafetyServices.Tests
{
    /// <summary>
    /// The jobs of ResetSafety through the example's host; one class, as they share the user settings.
    /// </summary>
    public class ResetSafetyTests
    {
        /// <summary>
        /// xUnit makes a new instance of this class for each test, so each test reads only the
        /// dialogs and messages of its own run.
        /// </summary>
        private StringWriter shown = new StringWriter();

        /// <summary>
        /// Answers hold one line per dialog, in the order the dialogs are shown. An empty line
        /// cancels that dialog.
        /// </summary>
        private Host Setup(String answers, params String[] options)
        {
            return Host.Create(options, new StringReader(answers), shown);
        }

        private static UInt16 Register(Host host, String code)
        {
            return host.Drive.Registers[SafetyParametersManager.Addresses[code]];
        }

        /// <summary>
        /// Checks that nothing was written or stored: STOA stays 1 and LIDT stays 100, in the
        /// registers and in EEPROM alike.
        /// </summary>
        private static void AssertUnwritten(Host host)
        {
            Assert.Equal(1, Register(host, "STOA"));
            Assert.Equal(100, Register(host, "LIDT"));
            Assert.Equal(100, host.Drive.Eeprom[SafetyParametersManager.Addresses["LIDT"]]);
        }

        [Fact]
        public void ResetWithPassword_AsksAgainAfterWrongOne_WritesStoresAndRefreshes()
        {
            // Answers are: confirm the reset, give the wrong password 1111, then the right one,
            // 1234.
            Host host = Setup("ok\n1111\n1234\n", "--password", "1234");
            // These values are not reset, so they should be read back as they are: SFTY as 2 and
            // SLSS as NO, the label of code 0.
            host.Drive.Registers[SafetyParametersManager.Addresses["SFTY"]] = 2;
            host.Drive.Registers[SafetyParametersManager.Addresses["SLSS"]] = 0;

            Assert.Equal(true, host.Run()[0]);

            // Exactly one error is expected, for the single wrong password.
            Assert.Single(Regex.Matches(shown.ToString(), "Error1008"));
            Assert.Contains("reset to their default values", shown.ToString());
            // Each code is paired with its default. The three checks prove that the default was
            // written, stored to EEPROM and refreshed into the attribute.
            foreach (String codeAndDefault in new String[] { "STOA 0", "SS1A 0", "SLSA 0", "LIDT 50", "SSRT 1" })
            {
                String code = codeAndDefault.Split(' ')[0];
                UInt16 expected = UInt16.Parse(codeAndDefault.Split(' ')[1]);
                Assert.Equal(expected, Register(host, code));
                Assert.Equal(expected, host.Drive.Eeprom[SafetyParametersManager.Addresses[code]]);
                Assert.Equal(expected, Convert.ToUInt16(host.Attribute(code).AsObject()));
            }
            Assert.Equal(20, Register(host, "SLSP"));
            Assert.Equal("1234 2 NO 1", host.Attribute("SPWD").AsString() + " " + host.Attribute("SFTY").AsString()
                + " " + host.Attribute("SLSS").AsString() + " " + host.Attribute("SSS").AsString());
            // CRC-16 (Modbus) of STOA..LIRT 0 0 0 10 20 30 40 1 6 7 8 50 9, high byte first
            Assert.Equal("36753", host.Attribute("SCRC").AsString());
        }

        [Fact]
        public void FirstReset_DefinesPassword()
        {
            // No password is set on the drive, so the entered 4321 defines it and opens the
            // session.
            Host host = Setup("ok\n4321\n");

            Assert.Equal(true, host.Run()[0]);

            Assert.Equal((UInt16)4321, host.Drive.Password);
            Assert.Equal(1, host.StatesManager.passwordStatusAttr.AsObject());
            Assert.Equal(0, Register(host, "STOA"));
        }

        /// <summary>
        /// The fourth row cancels the reset dialog. The fifth confirms it and then cancels the
        /// password dialog.
        /// </summary>
        [Theory]
        [InlineData("ok\n1\n", "while a safety function is active", "--safety-active")]
        [InlineData("ok\n1\n", "while the motor or a function block is running", "--motor-running")]
        [InlineData("ok\n1\n", "while the motor or a function block is running", "--fb-running")]
        [InlineData("\n1\n", "[ResetSafetyFunctionDialogBox]")]
        [InlineData("ok\n\n5\n", "[EnterSafetyPasswordDialogBox]", "--password", "5")]
        public void UnsafeOrCancelledReset_WritesNothing(String answers, String message, params String[] options)
        {
            Host host = Setup(answers, options);

            Assert.Equal(false, host.Run()[0]);

            Assert.Contains(message, shown.ToString());
            AssertUnwritten(host);
        }

        [Fact]
        public void BusyDriveLink_ReportsDataCorrupted()
        {
            Host host = Setup("ok\n1\n");
            // Holding the lock beforehand makes the service's own Lock return false.
            host.Brick.driveLink.Lock();

            Assert.Equal(false, host.Run()[0]);

            Assert.Contains("could not be written", shown.ToString());
            AssertUnwritten(host);
        }

        [Theory]
        [InlineData("V2.7IEXX", true)]
        [InlineData("V1.6IEXX", false)]
        public void SmsGdlDrive_ResetsSmsGdl_RefreshesSlwtOnListedFirmware(String firmware, Boolean isSlwtRefreshed)
        {
            Host host = Setup("ok\n7\n", "--sms-gdl", "--firmware", firmware);
            // An Int32, so that a refresh, which writes a UInt16, shows
            host.Attribute("SLWT").ChangeFrom(this, 40);

            Assert.Equal(true, host.Run()[0]);

            foreach (String code in new String[] { "SMLS", "SMSA", "GDLA" })
            {
                Assert.Equal(0, Register(host, code));
                Assert.Equal("0", host.Attribute(code).AsString());
            }
            Assert.Equal(1, Register(host, "GLLD"));
            Assert.Equal(11, Register(host, "SMLL"));
            Assert.Equal(isSlwtRefreshed, host.Attribute("SLWT").AsObject() is UInt16);
        }

        [Theory]
        [InlineData("SLSS", 0, false)]
        [InlineData("STOS", 1, true)]
        public void ActiveSafetyFunction_RefusesUnlessSaffIsSet(String status, Int32 saff, Boolean isReset)
        {
            Host host = Setup("ok\n1\n");
            // Status 2 marks the function as active. Only a set SAFF lets the reset go ahead.
            host.Attribute(status).ChangeFrom(this, (UInt16)2);
            host.Attribute("SAFF").ChangeFrom(this, saff);

            Assert.Equal(isReset, host.Run()[0]);
        }
    }
}
