/*
 * Prepares an RSA provider holding only the public key from PaymentConstants.
 */
using Assets.Telriren.UnityTools.UnityExtensions;
using Assets.Telriren.UnityUtils.UI;
using System.Security.Cryptography;
using UnityEngine.UI;

namespace Brabedex.Scripts.Payment
{
    public class PaymentView : RectTransformBehaviour
    {
        private RSACryptoServiceProvider _cryptoServiceProvider;

        protected override void Awake()
        {
            base.Awake();
            _cryptoServiceProvider = new RSACryptoServiceProvider(2048);
            // FromXmlString replaces the 2048-bit key set up by the constructor with the public
            // key.
            _cryptoServiceProvider.FromXmlString(PaymentConstants.PublicKey);
        }
    }
}
