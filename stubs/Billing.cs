// Stand-in for the Alipay and card payment services behind PayChoose and PaySZF (billing services are not
// rebuilt here): every payment answers unpaid. Only a test's own call to AnswerPaid makes it answer paid.
public static class Billing
{
	static bool answerPaid;

	public static void AnswerPaid(bool paid) { answerPaid = paid; }

	// An Alipay payment for the charge.
	public static bool PayAlipay(string chargeId) { return answerPaid; }

	// A card payment: "card@password,chargeId".
	public static bool PayCard(string cardMessage) { return answerPaid; }
}
