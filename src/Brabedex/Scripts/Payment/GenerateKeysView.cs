/*
 * Fills two input fields with a fresh RSA key pair of PaymentConstants.KeySize bits each time
 * Start runs.
 */
using Assets.Telriren.UnityUtils.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using System.Security.Cryptography;
using UnityEngine.UI;

namespace Brabedex.Scripts.Payment
{
    public class GenerateKeysView : RectTransformBehaviour
    {
        private InputField _privateKey;
        private InputField _publicKey;

        protected override void Awake()
        {
            base.Awake();
            _privateKey = this.GetComponent<InputField>("PrivateKey");
            _publicKey = this.GetComponent<InputField>("PublicKey");
        }

        protected override void Start()
        {
            base.Start();

            using (var rsaProvider = new RSACryptoServiceProvider(PaymentConstants.KeySize))
            {
                // ToXmlString(true) includes the private parameters; ToXmlString(false) gives only
                // modulus and exponent, the form PaymentConstants.PublicKey uses.
                _privateKey.text = rsaProvider.ToXmlString(true);
                _publicKey.text = rsaProvider.ToXmlString(false);
            }
        }
    }
}
