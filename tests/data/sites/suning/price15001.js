pcData({"data":{"price":{"saleInfo":[{"partNumber":"000000000015001","promotionPrice":"399.00","refPrice":"699.00","netPrice":"599.00"}]}}});
