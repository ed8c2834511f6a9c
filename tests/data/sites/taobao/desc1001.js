var desc='<p><img src="https://img.alicdn.com/imgextra/1001/d1.jpg" /><img src="https://img.alicdn.com/imgextra/1001/d2.jpg" /></p>';
