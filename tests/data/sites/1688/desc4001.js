var offer_details={"content":"<p><img src=\"https://cbu01.alicdn.com/img/ibank/4001/d1.jpg\" /><img src=\"https://cbu01.alicdn.com/img/ibank/4001/d2.jpg\" /></p>"};
