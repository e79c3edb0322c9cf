var screenWidth = 800;
var screenHeight = 600;